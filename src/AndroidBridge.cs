/*
 * Keeps one persistent MonoBehaviour that sends calls from Unity to static Java methods on Android
 * and receives purchase results back as strings. Every outgoing call opens the UnityPlayer class
 * and fetches its currentActivity. It then calls a static method on either the native plugin class
 * or the purchase activity class. Purchase requests pass along the key stored by SetBase64Key and
 * record the requested SKU in lastSku, which SucceedLastPurchase reuses. Parsed purchase results
 * are handed to InAppPurchases.Instance.
 */
using UnityEngine;
using System.Collections;
using System;


public class AndroidBridge : MonoBehaviour {

	/// <summary>
	/// Set by the first Awake, so Instance returns null until an AndroidBridge has woken.
	/// </summary>
	private static AndroidBridge _instance = null;
	public static AndroidBridge Instance
	{
		get {
				return _instance;
		}
	}
	
	void Awake()
	{
		// The first instance is kept and survives scene loads; any later copy, such as one placed
		// again in a reloaded scene, destroys its own GameObject.
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (gameObject);
		
		} else {
			Destroy(gameObject);
		}
	}
	/// <summary>
	/// Passed unchanged to every purchase call and null until SetBase64Key runs, so that call has
	/// to come before DoPurchase, DoPurchaseWithCheck or SucceedLastPurchase.
	/// </summary>
	private string base64;
	public void SetBase64Key(string base64Key)
	{
		base64 = base64Key;
	}

	public void PurhcaseSucceed(string result)
	{
		// Expects "SKU,token" and splits at the first comma. For "gold,abc,1" the index is 4, the
		// SKU is "gold" and the token is "abc,1", because the length Length - index - 1 takes
		// everything after the comma. With no comma, IndexOf returns -1 and Substring(0, -1)
		// throws ArgumentOutOfRangeException.
		int index = result.IndexOf(",");
		string SKU = result.Substring(0, index);
		string token = result.Substring(index + 1, result.Length - index - 1);

		// The coroutine is started without being awaited, so InAppPurchaseDone below runs within
		// this same call.
		StartCoroutine(ServerAcceptPurchase());

		Log (result);
		InAppPurchases.Instance.InAppPurchaseDone(SKU, token);
	}

	public IEnumerator ServerAcceptPurchase()
	{
		yield return new WaitForSeconds(0.1f);
	}
	/// <summary>
	/// fired when user cancel purchasing from their side
	/// </summary>
	/// <param name="result">Result.</param>
	public void PurhcaseFailed(string result)
	{
		// Forwards the raw result string unchanged.
		InAppPurchases.Instance.InAppPurchaseFailed (result);
	}

	/// <summary>
	/// pass device unique id to unity
	/// </summary>
	public void SetDeviceID(string result)
	{

	}
	public void HasApplication(string _result)
	{
		if (_result.Equals ("1"))
		{
		}
		else
		{
		}
	}

	/// <summary>
	/// this can only be used for testing, native android plugin can not be used in editor
	/// </summary>
	/// <param name="package">Package.</param>
	public void SendAPK (string package)
	{
		// Each native call in this class has this shape: the UnityPlayer class, then its
		// currentActivity, then a static call on the plugin class with the arguments in the order
		// given. AndroidJavaClass only works on an Android player.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				AndroidJavaClass jc2 = new AndroidJavaClass ("com.mtz.nativecode.AndroidNative");


				jc2.CallStatic ("SendAPK", package);
			}
		}
	
	}
	
	public void Rate(string link)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				AndroidJavaClass jc2 = new AndroidJavaClass ("com.mtz.nativecode.AndroidNative");
				jc2.CallStatic ("Rate",link);
				
				
			}
		}
		
	}
	
	
	public void ShowToast(string str)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				AndroidJavaClass jc2 = new AndroidJavaClass ("com.mtz.nativecode.AndroidNative");
				jc2.CallStatic ("ShowToast",str);
				
			}
		}
	}
	
	public void SendEmail(string to,string subject, string text)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				AndroidJavaClass jc2 = new AndroidJavaClass ("com.mtz.nativecode.AndroidNative");
				jc2.CallStatic ("SendEmail",to,subject,text);
				
			}
		}
	}
	
	public void ResetTimer()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				AndroidJavaClass jc2 = new AndroidJavaClass ("com.mtz.nativecode.AndroidNative");
				jc2.CallStatic ("ResetTimer");
				
			}
		}
	}
	
	public void GetTimer()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				AndroidJavaClass jc2 = new AndroidJavaClass ("com.mtz.nativecode.AndroidNative");
				jc2.CallStatic ("GetTimer");
				
			}
		}
	}
	
	public void StartTimerService()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				AndroidJavaClass jc2 = new AndroidJavaClass ("com.mtz.nativecode.AndroidNative");
				jc2.CallStatic ("StartTimerService");
			}
		}
	}
	
	public void StopTimerService()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				AndroidJavaClass jc2 = new AndroidJavaClass ("com.mtz.nativecode.AndroidNative");
				jc2.CallStatic ("StopTimerService");
			}
		}
	}
	
	public void SetAlarm(int id,string title,string body, int sec)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				AndroidJavaClass jc2 = new AndroidJavaClass ("com.mtz.nativecode.AndroidNative");
				jc2.CallStatic ("SetAlarm",id,title,body,sec);
			}
		}
	}
	
	public void CancelAlarm(int id)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				AndroidJavaClass jc2 = new AndroidJavaClass ("com.mtz.nativecode.AndroidNative");
				jc2.CallStatic ("CancenlAlarm",id);
			}
		}


	}




		/// <summary>
	/// dose the purchase succeed.
	/// </summary>
	public void SucceedLastPurchase()
	{

			// Reissues the purchase request for lastSku with all three trailing flags true.
			// lastSku is null unless DoPurchase or DoPurchaseWithCheck ran first.
			using (AndroidJavaClass jc2 = new AndroidJavaClass ("com.unity3d.player.UnityPlayer" ))
			{
		

				using (AndroidJavaObject jo2 = jc2.GetStatic<AndroidJavaObject> ("currentActivity"))
				{
			        AndroidJavaClass jc = new AndroidJavaClass ("com.bazaar.purchase.BuyActivity");
					jc.CallStatic ("OpenActivityForPurchase", lastSku, base64, true, true, true);
				}
			}
	

		
	}

	/// <summary>
	/// buy an item for one time 
	/// </summary>
	/// <param name="sku">Sku.</param>
	public void DoPurchase(string sku , bool isConsumable = false)
	{
		// The flag is negated before it is sent, so the default false passes true as the fourth
		// argument and true passes false.
		isConsumable = !isConsumable;
		// Remembered so that SucceedLastPurchase can reissue the request for the same item.
		lastSku = sku;
		Log ("try to purchase " + sku);


			using (AndroidJavaClass jc2 = new AndroidJavaClass ("com.unity3d.player.UnityPlayer" ))
			{
				
				
				
				using (AndroidJavaObject jo2 = jc2.GetStatic<AndroidJavaObject> ("currentActivity"))
				{
					AndroidJavaClass jc = new AndroidJavaClass ("com.bazaar.purchase.BuyActivity");
					// The last flag is false here, while SucceedLastPurchase sends true.
					jc.CallStatic ("OpenActivityForPurchase", sku, base64, true, isConsumable, false);
				}
			}

	}

	/// <summary>
	/// Written by both purchase methods and read only by SucceedLastPurchase.
	/// </summary>
	string lastSku;
	/// <summary>
	/// buy an item with offline system check for items without repetitive purchase. If items already purchased message box will be shows about purchasing beofre
	/// </summary>
	/// <param name="sku">Sku.</param>
	public void DoPurchaseWithCheck(string sku)
	{
		Log ("try to purchase item " + sku + " with check");

		lastSku = sku;
			using (AndroidJavaClass jc2 = new AndroidJavaClass ("com.unity3d.player.UnityPlayer" ))
			{
				
				
				
				using (AndroidJavaObject jo2 = jc2.GetStatic<AndroidJavaObject> ("currentActivity"))
				{
					AndroidJavaClass jc = new AndroidJavaClass ("com.bazaar.purchase.BuyActivity");
					// Differs from DoPurchase in always sending true as the fourth argument,
					// whatever the item.
					jc.CallStatic ("OpenActivityForPurchase", sku, base64, true, true, false);
				}
			}
	}

	/// <summary>
	/// Static, so callers need no instance; the text goes straight to Debug.Log.
	/// </summary>
	public static void Log(string l)
	{
		Debug.Log(l);
	}
}
