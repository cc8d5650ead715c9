/*
 * Popup offering three hireable Shagerd entries. Open fills the names, prices and sprites from the
 * first three ShagerdDatas entries and plays the open animation. ChooseShagerd either charges the
 * hire price and starts the game with that index, or opens a popup pointing to the add-gold page
 * when gold is short.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChoosShagerdPopUp : MonoBehaviour
{
    public FarsiText Shager1Name;
    public FarsiText Shager2Name;
    public FarsiText Shager3Name;
    
    public FarsiText Shager1Cost;
    public FarsiText Shager2Cost;
    public FarsiText Shager3Cost;
    
    public Image Shagerd1Image;
    public Image Shagerd2Image;
    public Image Shagerd3Image;
    private Animator _animator;

    /// <summary>
    /// Fetched from this GameObject on first use and cached.
    /// </summary>
    private Animator animator
    {
        get
        {
            return _animator ?? (_animator = GetComponent<Animator>());
        }
    }

    private bool isActive;
    /// <summary>
    /// Set true by Open and false by Close; other code can only read it.
    /// </summary>
    public bool IsActive
    {
        get { return isActive; }
    }

    public virtual void Close()
    {
        animator.SetTrigger("Close");
        isActive = false;
    }

    public void Open()
    {
        isActive = true;
        animator.SetTrigger("Open");
        Shager1Name.text = GameDesignData.Instance.ShagerdDatas[0].ShagerdName;
        Shager2Name.text = GameDesignData.Instance.ShagerdDatas[1].ShagerdName;
        Shager3Name.text = GameDesignData.Instance.ShagerdDatas[2].ShagerdName;
        
        // A hire price of 0 shows a fixed label instead of the number.
        Shager1Cost.text = GameDesignData.Instance.ShagerdDatas[0].ShagerdHirePrice != 0 ? GameDesignData.Instance.ShagerdDatas[0].ShagerdHirePrice.ToString() : "رايگان";
        Shager2Cost.text = GameDesignData.Instance.ShagerdDatas[1].ShagerdHirePrice != 0? GameDesignData.Instance.ShagerdDatas[1].ShagerdHirePrice.ToString() : "رايگان";
        Shager3Cost.text = GameDesignData.Instance.ShagerdDatas[2].ShagerdHirePrice != 0? GameDesignData.Instance.ShagerdDatas[2].ShagerdHirePrice.ToString() : "رايگان";
        
        Shagerd1Image.sprite = GameDesignData.Instance.ShagerdDatas[0].ShagerdSprite;
        Shagerd2Image.sprite = GameDesignData.Instance.ShagerdDatas[1].ShagerdSprite;
        Shagerd3Image.sprite = GameDesignData.Instance.ShagerdDatas[2].ShagerdSprite;
    }

    /// <summary>
    /// The index must be valid for ShagerdDatas; 0–2 match the slots Open fills. Gold equal to the
    /// price is enough to hire.
    /// </summary>
    public void ChooseShagerd(int index)
    {
        if (PlayerProfile.Instance.Gold >=
            GameDesignData.Instance.ShagerdDatas[index].ShagerdHirePrice)
        {
            PlayerProfile.SubtractGold(GameDesignData.Instance.ShagerdDatas[index].ShagerdHirePrice);
            // The gold display is refreshed after the deduction and before StartGame, and the
            // popup closes last.
            AddGoldUI.UpdateGolAmount();
            GameManager.Instance.StartGame(index);
            Close();
        }
        else
        {
            // With too little gold nothing is charged and this popup is not closed. Instead a
            // BasePopup is opened and given AddGoldUI's GoToAddGoldPage as its action.
            BasePopup.OpenPopup(AddGoldUI.EScene.InGame, AddGoldUI.NormalInstance.GoToAddGoldPage, null, true, false,
                "موجودى ناكافي!",
                "شما به اندازه كافي سكه نداريد!\n مايل به خريد سكه هستيد؟\n");
        }
    }
}
