/*
 * Shows one owned item's upgrade step in the shop, with the current level's frame colour, sprite
 * and stars on the "from" side, the next level on the "to" side, and the upgrade price. UpdateItem
 * reads the item's level from the player profile and its text from design data indexed by
 * itemType. It runs on Awake and again from Init once a type is given. ComputePrice looks up the
 * price for levels 1 and 2 and gives -1 otherwise. Buy compares the player's gold with that price
 * and either hands the entry to the shop page or offers to buy more gold.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameShopItemUpgrade : GameShopItem
{
    public Color Level1Color;
    public Color Level2Color;
    public Color Level3Color;
    public Image FromImage;
    public GameObject FromStars1;
    public GameObject FromStars2;
    public GameObject FromStars3;

    public Image FromFrameImage;
    public Image ToFrameImage;
    public CanvasGroup ToFrame;
    public Image ToImage;

    public GameObject ToStars1;
    public GameObject ToStars2;
    public GameObject ToStars3;

    public GameObject MaximumUpgradeText;

    /// <summary>
    /// Index into both PlayerProfile.Instance.Items and the design list; Init sets it and redraws.
    /// </summary>
    public int itemType;

    public int ItemType { get { return itemType; } }

    private void Awake()
    {
        UpdateItem();
    }

    public void Init(int itemType)
    {
        this.itemType = itemType;
        UpdateItem();
    }

    /// <summary>
    /// The "to" frame, image, price and button are switched on first because the level-3 branch
    /// hides them, so an entry redrawn after showing level 3 becomes visible again.
    /// </summary>
    public void UpdateItem()
    {
        ItemData item = null;
        // A failed lookup is logged with the type and rethrown, so the caller still receives the
        // exception and nothing below runs.
        try
        {
            item = PlayerProfile.Instance.Items[itemType];

        }
        catch (Exception)
        {
            Debug.Log("item type " + itemType + " not found");
            throw;
        }

        NameText.text = GameDesignData.Instance.ItemDesignsBaghali[itemType].FarsiName;
        AboutText.text = GameDesignData.Instance.ItemDesignsBaghali[itemType].FarsiAbout;

        ToFrame.gameObject.SetActive(true);
        ToImage.gameObject.SetActive(true);
        PriceText.gameObject.SetActive(true);
        BuyButton.gameObject.SetActive(true);
        // Only levels 1, 2 and 3 change colours, sprites and stars; any other level leaves them as
        // they were, with the "to" side and button still visible.
        if (item.Level == 1)
        {
            FromFrameImage.color = Level1Color;
            ToFrameImage.color = Level2Color;
            FromImage.sprite = PlayerProfile.GetCurrItemSpriteForShop(itemType);
            ToImage.sprite = PlayerProfile.GetNextItemSprite(itemType);
            BuyButton.enabled = true;
            PriceText.text = ComputePrice().ToString();
            FromStars1.SetActive(true);
            FromStars2.SetActive(false);
            FromStars3.SetActive(false);
            ToStars1.SetActive(false);
            ToStars2.SetActive(true);
            ToStars3.SetActive(false);
        }
        else if (item.Level == 2)
        {
            FromFrameImage.color = Level2Color;
            ToFrameImage.color = Level3Color;
            FromImage.sprite = PlayerProfile.GetCurrItemSpriteForShop(itemType);
            ToImage.sprite = PlayerProfile.GetNextItemSprite(itemType);
            PriceText.text = ComputePrice().ToString();
            BuyButton.enabled = true;
            FromStars1.SetActive(false);
            FromStars2.SetActive(true);
            FromStars3.SetActive(false);
            ToStars1.SetActive(false);
            ToStars2.SetActive(false);
            ToStars3.SetActive(true);
        }
        else if (item.Level == 3)
        {
            FromFrameImage.color = Level3Color;
            FromImage.sprite = PlayerProfile.GetCurrItemSpriteForShop(itemType);
            ToImage.gameObject.SetActive(false);
            ToFrame.gameObject.SetActive(false);
            PriceText.gameObject.SetActive(false);
            BuyButton.gameObject.SetActive(false);
            FromStars1.SetActive(false);
            FromStars2.SetActive(false);
            FromStars3.SetActive(true);
            ToStars1.SetActive(false);
            ToStars2.SetActive(false);
            ToStars3.SetActive(false);
        }
        // The maximum-upgrade label is shown exactly when the level is 3, whichever branch ran.
        MaximumUpgradeText.SetActive(item.Level == 3);
    }

    /// <summary>
    /// The design row is found by matching ItemType, and the upgrades entry at the current level is
    /// used. For example, level 1 reads upgrades[1].price and level 2 reads upgrades[2].price. Any
    /// other level stores -1, which is also cached in _price.
    /// </summary>
    public override int ComputePrice()
    {
        ItemData itemdata = PlayerProfile.Instance.Items[itemType];
        if (itemdata.Level == 1)
        {
            _price = GameDesignData.Instance.ItemDesignsBaghali.FirstOrDefault(x => x.ItemType == itemdata.ItemType).upgrades[itemdata.Level].price;
        }
        else if (itemdata.Level == 2)
        {
            _price = GameDesignData.Instance.ItemDesignsBaghali.FirstOrDefault(x => x.ItemType == itemdata.ItemType).upgrades[itemdata.Level].price;
        }
        else
        {
            _price = -1;
        }
        return _price;
    }

    public override void Buy()
    {
        // Gold equal to the price is enough: with 500 gold and a price of 500 the entry is passed
        // on. This method subtracts no gold itself.
        if (PlayerProfile.Instance.Gold >= ComputePrice())
        {

            ShopPage.Instance.BuyItemUpgrade(this);
        }
        else
        {
            // When gold is short, a popup is opened whose callback leads to the add-gold page.
            BasePopup.OpenPopup(AddGoldUI.EScene.Shop, AddGoldUI.ShopInstance.GoToAddGoldPage, null, true, false,
            "موجودى ناكافي!",
            "شما به اندازه كافي سكه نداريد!" + "\n" +
            " مايل به خريد سكه هستيد؟");
        }
    }
}
