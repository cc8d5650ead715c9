/*
 * Shows one salesman in the shop, with sprite, name, description, two fill bars and a price in
 * coins or tomans depending on its design-data buy currency. Init sets the type and calls
 * UpdateData, which chooses between the buy and select buttons using the profile's unlocked flag.
 * A coin purchase checks and subtracts gold here. A toman purchase goes through an in-app purchase
 * whose callback unlocks the salesman on success. Both success paths unlock, redraw, play the buy
 * sound and select the salesman through the shop page.
 */
using UnityEngine;
using UnityEngine.UI;

public class SellerShopItem : GameShopItem
{
    public ESalesManTypes SalesManType;

    public Image SellerImage;
    public Image SalesmenshipFill;
    public Image StingynessFill;
    public Button SelectButton;
    public GameObject SelectedGameObject;
    public GameObject ChooseText;
    public GameObject CoinImageGameObject;
    public FarsiText ToomanPriceText;

    /// <summary>
    /// Parameterless entry point that buys this entry's own SalesManType.
    /// </summary>
    public void BuySaleMan()
    {
        BuySalesMan(SalesManType);
    }

    /// <summary>
    /// In-app purchase callback; on success it unlocks the entry's SalesManType field rather than
    /// anything derived from the arguments.
    /// </summary>
    private void IAPBuySaleman(int index, bool successful, string desc)
    {
        if (successful)
        {
            PlayerProfile.UnlockSalesMan(SalesManType);
            UpdateData();
            AudioManager.Instance.PlaySound(GameDesignData.Instance.BuySoundEffectAudioClip);
            SelectSalesMan();
        }
        else
        {
            BasePopup.OpenPopup(AddGoldUI.EScene.Shop, BasePopup.ShopInstance.Close, true, false,
                               "نا موفق!",
                               "خريد شما با مشكل رو برو شد");
        }
    }

    /// <summary>
    /// The currency is read from this entry's SalesManType, while the coin price and the unlock use
    /// the salesMan argument; BuySaleMan passes the same value for both.
    /// </summary>
    public void BuySalesMan(ESalesManTypes salesMan)
    {
        switch (GameDesignData.Instance.SalesManDatas[(int)SalesManType].BuyCurrency)
        {
            case GameDesignData.SalesManData.EBuyCurrency.Coin:
                // Gold equal to the price passes, e.g. 300 gold buys a salesman priced at 300.
                if (PlayerProfile.Instance.Gold >= GameDesignData.Instance.SalesManDatas[(int) salesMan].BuyPrice)
                {
                    PlayerProfile.SubtractGold(GameDesignData.Instance.SalesManDatas[(int)salesMan].BuyPrice);
                    PlayerProfile.UnlockSalesMan(salesMan);
                    UpdateData();
                    AudioManager.Instance.PlaySound(GameDesignData.Instance.BuySoundEffectAudioClip);
                    SelectSalesMan();
                }
                else
                {
                    BasePopup.OpenPopup(AddGoldUI.EScene.Shop, AddGoldUI.ShopInstance.GoToAddGoldPage, null, true, false,
                    "موجودى ناكافي!",
                    "شما به اندازه كافي سكه نداريد!" + "\n" +
                    " مايل به خريد سكه هستيد؟");
                }
                break;
            case GameDesignData.SalesManData.EBuyCurrency.Tooman:
                // The purchase result arrives through IAPBuySaleman, which does the unlocking for
                // this path.
                InAppPurchases.Instance.Buy(GameDesignData.Instance.SalesManDatas[(int)SalesManType].IAPPurchaseIndex, IAPBuySaleman);
                break;
            default:
                break;
        }
        
    }

    public void Init(ESalesManTypes salesManType)
    {
        SalesManType = salesManType;
        UpdateData();
    }

    /// <summary>
    /// Only the price label for the salesman's currency is shown, and a currency outside both cases
    /// leaves the visibility unchanged. Both labels receive the same BuyPrice number, the toman one
    /// with a suffix.
    /// </summary>
    public void UpdateData()
    {
        switch (GameDesignData.Instance.SalesManDatas[(int)SalesManType].BuyCurrency)
        {
            case GameDesignData.SalesManData.EBuyCurrency.Coin:
                CoinImageGameObject.SetActive(true);
                PriceText.gameObject.SetActive(true);
                ToomanPriceText.gameObject.SetActive(false);
                break;
            case GameDesignData.SalesManData.EBuyCurrency.Tooman:
                CoinImageGameObject.SetActive(false);
                PriceText.gameObject.SetActive(false);
                ToomanPriceText.gameObject.SetActive(true);
                break;
            default:
                break;
        }
        AboutText.text = GameDesignData.Instance.SalesManDatas[(int)SalesManType].FarsiAbout;
        NameText.text = GameDesignData.Instance.SalesManDatas[(int)SalesManType].FarsiName;
        PriceText.text = ComputePrice().ToString();
        ToomanPriceText.text = ComputePrice().ToString() + " تومان ";
        SellerImage.sprite = GameDesignData.Instance.SalesManDatas[(int) SalesManType].SalesManSprite;
        // Exactly one of the buy and select buttons is visible, decided by the profile's unlocked
        // flag.
        BuyButton.gameObject.SetActive(!PlayerProfile.Instance.SalesManDatas[SalesManType].Unlocked);
        SelectButton.gameObject.SetActive(PlayerProfile.Instance.SalesManDatas[SalesManType].Unlocked);
        // Each bar's fill is the salesman's value divided by the design maximum, so a value equal
        // to the maximum shows a full bar.
        StingynessFill.fillAmount = GameDesignData.Instance.SalesManDatas[(int)SalesManType].GetGoldExtraPercent/GameDesignData.Instance.MoreMoneyPercentMAX;
        SalesmenshipFill.fillAmount = GameDesignData.Instance.SalesManDatas[(int)SalesManType].CostomerExtraTimePercent/ GameDesignData.Instance.CostomerExtraTimePercentMAX;
    }

    public override int ComputePrice()
    {
        return GameDesignData.Instance.SalesManDatas[(int) SalesManType].BuyPrice;
    }

    public void SelectSalesMan()
    {
        ShopPage.Instance.ChooseSaleMan(SalesManType);
    }

    /// <summary>
    /// The selected marker and the choose label are always set opposite to each other.
    /// </summary>
    public void SalesManSelected(bool selected)
    {
        SelectedGameObject.SetActive(selected);
        ChooseText.SetActive(!selected);
    }
}
