/*
 * Shows the player's gold from PlayerProfile on a Text label and sends the player to the shop's
 * gold tab. One instance per EScene value is cached in a static field, found lazily by scanning
 * loaded AddGoldUI objects for a matching CurrScene; OnDestroy clears both caches so the next
 * access scans again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class AddGoldUI : MonoBehaviour
{
    public enum EScene
    {
        Shop,
        InGame,
    }

    public EScene CurrScene;


    public Sprite GoldCoinSprite;
    private static AddGoldUI _normalInstance;
    private static AddGoldUI _shopInstance;

    public static AddGoldUI NormalInstance
    {
        get
        {
            // Stays null, and rescans on every access, while no InGame object is loaded.
            return _normalInstance ?? (_normalInstance = FindObjectsOfType<AddGoldUI>().FirstOrDefault(x => x.CurrScene == EScene.InGame));
        }
        set { _normalInstance = value; }
    }
    public static AddGoldUI ShopInstance
    {
        get
        {
            return _shopInstance ?? (_shopInstance = FindObjectsOfType<AddGoldUI>().FirstOrDefault(x => x.CurrScene == EScene.Shop));
        }
        set { _shopInstance = value; }
    }

    public Text GoldAmount;

    public static void UpdateGolAmount()
    {
        // The n0 format adds group separators and no decimals, e.g. 1234567 becomes 1,234,567
        // under an English culture.
        string formattedGold = string.Format("{0:n0}", PlayerProfile.Instance.Gold);
        if (ShopInstance != null)
        {
            ShopInstance.GoldAmount.text = formattedGold;
        }
        if (NormalInstance != null)
        {
            NormalInstance.GoldAmount.text = formattedGold;
        }
    }

    private void updateGolAmount()
    {
        string formattedGold = string.Format("{0:n0}", PlayerProfile.Instance.Gold);
        GoldAmount.text = formattedGold;
    }

    public void GoToAddGoldPage()
    {
        // A shop-scene widget means the shop page is loaded, so its tab is switched in place
        // instead of opening the shop.
        if (ShopInstance != null)
        {
            ShopPage.Instance.GoldTab(true);
        }
        else
        {
            MySceneManager.Instance.OpenShopPage(ShopPage.TabType.GoldTab);
        }
        updateGolAmount();
    }

    public void Awake()
    {
        updateGolAmount();
        UpdateGolAmount();
    }

    private void OnDestroy()
    {
        NormalInstance = null;
        ShopInstance = null;
    }
}
