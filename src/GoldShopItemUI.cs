/*
 * Fills a gold-pack shop entry from the design-data row at the pack type's enum index, showing its
 * sprite at native size, its price in tomans and its description. BuyGold forwards that same index
 * to the shop page.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldShopItemUI : GameShopItem
{
    public GameDesignData.GoldShopItem.GoldPackType CoinType;
    public Image ItemImage;

    public void Init(GameDesignData.GoldShopItem.GoldPackType CoinType)
    {
        this.CoinType = CoinType;
        ItemImage.sprite = GameDesignData.Instance.GoldShopItems[(int) CoinType].GoldSprite;
        ItemImage.SetNativeSize();
        PriceText.text = GameDesignData.Instance.GoldShopItems[(int) CoinType].Price_T+ " تومان " ;
        AboutText.text = GameDesignData.Instance.GoldShopItems[(int)CoinType].GoldAbout;
    }

    public void BuyGold()
    {
        ShopPage.Instance.BuyGold((int)CoinType);
    }
}
