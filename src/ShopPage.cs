/*
 * Builds the shop once at Start: it lifts the curtain, adds one entry per Baghali item design,
 * salesman and coin pack from GameDesignData, then opens the stored tab. Upgrades change
 * PlayerProfile at once, while coin packs wait for InAppPurchases to call GoldBought. Leaving
 * lowers the curtain and loads the main menu a second later.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop: item upgrades, salesmen and coin packs, each on its tab.
/// </summary>
public class ShopPage : MonoBehaviour
{
    public enum TabType
    {
        ItemsTab,
        SalesManTab,
        GoldTab,
    }

    private static ShopPage _instance;
    public static ShopPage Instance { get { return _instance ?? (_instance = FindObjectOfType<ShopPage>()); } }

    public GameObject ItemsPanel;
    public GameObject SalesManPanel;
    public GameObject GoldPanel;

    public Transform ItemsContent;
    public Transform SalesManContent;
    public Transform GoldContent;

    public GameShopItemUpgrade ItemUpgradePrefab;
    public SellerShopItem SellerPrefab;
    public GoldShopItemUI GoldPrefab;

    private readonly List<SellerShopItem> sellers = new List<SellerShopItem>();

    private void Start()
    {
        Loader.Instance.CurtainUp();
        foreach (var design in GameDesignData.Instance.ItemDesignsBaghali)
        {
            var upgrade = Instantiate(ItemUpgradePrefab, ItemsContent);
            upgrade.name = design.Name;
            upgrade.Init(design.ItemType);
        }
        foreach (var salesMan in GameDesignData.Instance.SalesManDatas)
        {
            var seller = Instantiate(SellerPrefab, SalesManContent);
            seller.name = salesMan.SalesManType.ToString();
            seller.Init(salesMan.SalesManType);
            // Only the entry matching the saved salesman starts highlighted; the list keeps the
            // entries so ChooseSaleMan can redo this.
            seller.SalesManSelected(salesMan.SalesManType == PlayerProfile.Instance.SalesMan);
            sellers.Add(seller);
        }
        foreach (var pack in GameDesignData.Instance.GoldShopItems)
        {
            var gold = Instantiate(GoldPrefab, GoldContent);
            gold.name = pack.ShopItemID.ToString();
            gold.Init(pack.ShopItemID);
        }
        // The tab comes from MySceneManager.ShopTab, which OpenShopPage sets; if it was never set
        // it is ItemsTab, the enum's first value.
        SelectTab(MySceneManager.Instance.ShopTab);
    }

    /// <summary>
    /// Called by each tab's toggle; only a toggle turning on switches tabs, so the one turning off
    /// at the same time does nothing.
    /// </summary>
    public void ItemsTab(bool on)
    {
        if (on) SelectTab(TabType.ItemsTab);
    }

    public void SalesManTab(bool on)
    {
        if (on) SelectTab(TabType.SalesManTab);
    }

    public void GoldTab(bool on)
    {
        if (on) SelectTab(TabType.GoldTab);
    }

    private void SelectTab(TabType tab)
    {
        ItemsPanel.SetActive(tab == TabType.ItemsTab);
        SalesManPanel.SetActive(tab == TabType.SalesManTab);
        GoldPanel.SetActive(tab == TabType.GoldTab);
    }

    /// <summary>
    /// The entry has checked the coins already.
    /// </summary>
    public void BuyItemUpgrade(GameShopItemUpgrade item)
    {
        // The price is read before UpgradeItem raises the level, and the entry is redrawn last so
        // it shows the new level.
        PlayerProfile.SubtractGold(item.ComputePrice());
        PlayerProfile.UpgradeItem(item.ItemType);
        AudioManager.Instance.PlaySound(GameDesignData.Instance.BuySoundEffectAudioClip);
        item.UpdateItem();
    }

    /// <summary>
    /// Coin packs are the store's items of the same index; coins come only when the store says yes.
    /// </summary>
    public void BuyGold(int index)
    {
        InAppPurchases.Instance.Buy(index, GoldBought);
    }

    private void GoldBought(int index, bool successful, string desc)
    {
        if (successful)
        {
            // The pack amount comes from GoldShopItems at the same index the store was asked to
            // sell.
            PlayerProfile.AddGold(GameDesignData.Instance.GoldShopItems[index].GoldAmount);
            AudioManager.Instance.PlaySound(GameDesignData.Instance.BuySoundEffectAudioClip);
        }
        else
        {
            // A purchase that fails adds no coins and opens the shop popup with its fixed failure
            // text.
            BasePopup.OpenPopup(AddGoldUI.EScene.Shop, BasePopup.ShopInstance.Close, true, false,
                               "نا موفق!",
                               "خريد شما با مشكل رو برو شد");
        }
    }

    public void ChooseSaleMan(ESalesManTypes salesMan)
    {
        // Saves the choice first, then re-marks every entry so only the chosen salesman is
        // highlighted.
        PlayerProfile.Instance.SalesMan = salesMan;
        foreach (var seller in sellers)
        {
            seller.SalesManSelected(seller.SalesManType == salesMan);
        }
    }

    public void BackButton_Click()
    {
        Loader.Instance.CurtainDown(false);
        // Invoke finds GoToMainMenu by name, so renaming that method stops the scene change.
        Invoke("GoToMainMenu", 1f);
    }

    void GoToMainMenu()
    {
        MySceneManager.Instance.ToMainMenu();
    }

    private void OnDestroy()
    {
        _instance = null;
    }
}
