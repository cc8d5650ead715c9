/*
 * Buy keeps a single pending purchase, its index and callback, so a second Buy before the answer
 * replaces the first, and only the latest caller hears back. Both answer methods go through
 * Answer.
 */
using UnityEngine;

/// <summary>
/// The store's items. A purchase goes to the store through AndroidBridge, whose answer comes back
/// here to the waiting callback. Kept across scenes.
/// </summary>
public class InAppPurchases : MonoBehaviour
{
    public delegate void PurchaseCallBack(int index, bool successful, string desc);

    private static InAppPurchases _instance;
    public static InAppPurchases Instance { get { return _instance ?? (_instance = FindObjectOfType<InAppPurchases>()); } }

    public StoreItems[] Items;

    private int buyingIndex;
    private PurchaseCallBack callBack;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void Buy(int index, PurchaseCallBack purchaseCallBack)
    {
        buyingIndex = index;
        callBack = purchaseCallBack;
        AndroidBridge.Instance.DoPurchase(Items[index].id, Items[index].isConsumable);
    }

    public void InAppPurchaseDone(string sku, string token)
    {
        // On success, the token is passed on as desc, and the sku is not compared with the item
        // bought.
        Answer(true, token);
    }

    public void InAppPurchaseFailed(string result)
    {
        Answer(false, result);
    }

    private void Answer(bool successful, string desc)
    {
        // The callback is cleared before it is called, so a repeated or unasked-for answer is
        // dropped, and the callback may start another Buy without that Buy being lost.
        var waiting = callBack;
        callBack = null;
        if (waiting != null)
        {
            waiting(buyingIndex, successful, desc);
        }
    }

    private void OnDestroy()
    {
        _instance = null;
    }
}
