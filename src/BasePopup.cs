/*
 * Runs a modal popup in either an OK-only or a yes/no layout, with one instance per EScene found
 * and cached the same way as AddGoldUI. The static OpenPopup overloads pick the instance for a
 * scene, show the matching buttons, store the callbacks (falling back to Close), fill texts
 * through init and fire the animator's Open trigger. The Ok, Yes and No handlers run the stored
 * callback and then Close, which clears IsActive and fires the Close trigger.
 */
using System.Linq;
using ArabicSupport;
using UnityEngine;
using UnityEngine.UI;

public class BasePopup : MonoBehaviour
{
    public enum EPopUpType
    {
        Ok, YesNo
    }


    private static BasePopup _normalInstance;
    private static BasePopup _shopInstance;

    public static BasePopup NormalInstance
    {
        get
        {
            return _normalInstance ?? (_normalInstance = FindObjectsOfType<BasePopup>().FirstOrDefault(x => x.PopUpOFScene == AddGoldUI.EScene.InGame));
        }
        set { _normalInstance = value; }
    }
    public static BasePopup ShopInstance
    {
        get
        {
            return _shopInstance ?? (_shopInstance = FindObjectsOfType<BasePopup>().FirstOrDefault(x => x.PopUpOFScene == AddGoldUI.EScene.Shop));
        }
        set { _shopInstance = value; }
    }

    public bool CanClose = true;
    private Animator _animator;

    public GameObject BlockingBack;

    public FarsiText TitleText;
    public FarsiText Text;

    public Button OkButton;
    public Text OkButtonText;
    public Button YesButton;
    public Text YesButtonText;
    public Button NoButton;
    public Text NoButtonText;
    public Button CloseButton;

    /// <summary>
    /// Decides which static cache this object can fill: InGame goes to NormalInstance, Shop to
    /// ShopInstance.
    /// </summary>
    public AddGoldUI.EScene PopUpOFScene;

    public delegate void BasePopUpCallBack();

    public BasePopUpCallBack OkCallBack;
    public BasePopUpCallBack YesCallBack;
    public BasePopUpCallBack NoCallBack;

    private bool isActive;
    public bool IsActive
    {
        get { return isActive; }
    }

    private Animator animator
    {
        get { return _animator ?? (_animator = GetComponent<Animator>()); }
    }

    /// <summary>
    /// Reached from the OK button; the callback runs before Close, so it still sees IsActive as
    /// true.
    /// </summary>
    public virtual  void Ok()
    {
        OkCallBack();
        Close();
    }
    public virtual void Yes()
    {
        YesCallBack();
        Close();
    }
    public virtual void No()
    {
        NoCallBack();
        Close();
    }

    public virtual void Close()
    {
        // Only the flag and the trigger change here; buttons and callbacks stay as set until the
        // next OpenPopup.
        isActive = false;
        animator.SetTrigger("Close");
    }

    public static void OpenPopup(AddGoldUI.EScene scene, string title = null, string text = null, string oktext = null, BasePopUpCallBack okCallBack = null, bool shouldBlockBack = false, bool canClose = true)
    {
        // Any scene other than InGame resolves to ShopInstance.
        var instance = scene == AddGoldUI.EScene.InGame ? NormalInstance : ShopInstance;
        if (instance == null)
        {
            Debug.Log("Pop is null for scene "+ scene);
            return;
        }
        instance.BlockingBack.SetActive(shouldBlockBack);
        instance.YesButton.gameObject.SetActive(false);
        instance.NoButton.gameObject.SetActive(false);
        // OK-only layout: the yes/no buttons are hidden, so their earlier callbacks cannot be
        // triggered from the UI.
        instance.OkButton.gameObject.SetActive(true);

        if (okCallBack != null)
        {
            instance.OkCallBack = okCallBack;
        }
        else
        {
            // With no callback, pressing OK just closes the popup.
            instance.OkCallBack = instance.Close;
        }
        instance.animator.SetTrigger("Open");

        instance.init(title, text, oktext);
        instance.isActive = true;
    }
    /// <summary>
    /// Same OK-only popup with the callback moved forward in the parameter list; all work is
    /// forwarded.
    /// </summary>
    public static void OpenPopup(AddGoldUI.EScene scene, BasePopUpCallBack okCallBack = null, bool canClose = true, bool shouldBlockBack = false, string title = null, string text = null, string oktext = null)
    {
        OpenPopup(scene, title, text, oktext, okCallBack, shouldBlockBack, canClose);
    }

    public static void OpenPopup(AddGoldUI.EScene scene, BasePopUpCallBack yesCallBack, BasePopUpCallBack noCallBack, bool canClose = true, string title = null, string text = null, string yesText = null, string noText = null, bool shouldBlockBack = false)
    {
        var instance = scene == AddGoldUI.EScene.InGame ? NormalInstance : ShopInstance;
        if (instance == null)
        {
            Debug.Log("Pop is null for scene " + scene);
            return;
        }
        instance.BlockingBack.SetActive(shouldBlockBack);
        instance.OkButton.gameObject.SetActive(false);
        instance.BlockingBack.SetActive(shouldBlockBack);
        instance.YesButton.gameObject.SetActive(true);
        instance.NoButton.gameObject.SetActive(true);

        if (yesCallBack != null)
        {
            instance.YesCallBack = yesCallBack;
        }
        else
        {
            // A missing yes or no callback also defaults to Close, so either button still
            // dismisses the popup.
            instance.YesCallBack = instance.Close;
        }
        if (noCallBack != null)
        {
            instance.NoCallBack = noCallBack;
        }
        else
        {
            instance.NoCallBack = instance.Close;
        }
        // The OK label is passed null and so reset to its default, even though that button is
        // hidden.
        instance.init(title, text, null, yesText, noText);
        instance.animator.SetTrigger("Open");
        instance.isActive = true;
        
    }
    /// <summary>
    /// Yes/no variant taking shouldBlockBack before the strings; it only reorders arguments.
    /// </summary>
    public static void OpenPopup(AddGoldUI.EScene scene, BasePopUpCallBack yesCallBack, BasePopUpCallBack noCallBack, bool canClose = true, bool shouldBlockBack = false, string title = null, string text = null, string yesText = null, string noText = null)
    {
        OpenPopup(scene, yesCallBack, noCallBack, canClose, title, text, yesText, noText, shouldBlockBack);
    }


    /// <summary>
    /// Body text is copied as given, null included, while each null title or button label is
    /// replaced with a fixed default string.
    /// </summary>
    private void init(string title, string text, string oktext = null, string yesText = null, string noText = null,  bool shouldBlock = false, bool canClose = true)
    {
        
        if (title != null)
        {
            TitleText.text = title;
        }
        else
        {
            TitleText.text = "توجه";
        }
        Text.text = text;
        if (oktext != null)
        {
            OkButtonText.text = oktext;
        }
        else
        {
            OkButtonText.text = "باشد";
        }
        if (yesText != null)
        {
            YesButtonText.text = yesText;
        }
        else
        {
            YesButtonText.text = "بلي";
        }
        if (noText != null)
        {
            NoButtonText.text = noText;
        }
        else
        {
            NoButtonText.text = "خير";
        }
    }
    private void OnDestroy()
    {
        // Clears both caches, not just the one this object filled, so both are rescanned on next
        // access.
        NormalInstance = null;
        ShopInstance = null;
    }
}
