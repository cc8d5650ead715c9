/*
 * Exercises the shop through click commands: item upgrades, salesmen bought with coins or through
 * the store, coin packs, tab switching and going back. Results are checked on PlayerProfile and on
 * the displayed coin text. Store purchases are checked through the "android:" lines written to
 * Output and completed by calling AndroidBridge.Instance.PurhcaseSucceed directly. One test runs
 * example.dll twice as a separate process in a temporary folder, to show that progress survives a
 * restart.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : HostTest
{
    /// <summary>
    /// Calls Begin itself, so tests that seed PlayerPrefs do it before calling this.
    /// </summary>
    private void OpenShop(string tab = null)
    {
        Begin();
        Do("click Shop\nwait 0.1");
        if (tab != null)
            Do("click " + tab);
    }

    private static string Coins()
    {
        // Returns the displayed text, which can carry number formatting, so tests compare strings.
        return AddGoldUI.ShopInstance.GoldAmount.text;
    }

    [Fact]
    public void AnUpgradeTakesItsPriceAndRaisesTheItem()
    {
        OpenShop();
        var bread = GameDesignData.Instance.ItemDesignsBaghali[1];
        // At level 1 the entry shows the price of upgrades[1]. After buying, it shows upgrades[2]
        // and the sprites move on to Bread2 and Bread3.
        Assert.Equal(bread.upgrades[1].price.ToString(), GameObject.Find("Bread").GetComponent<GameShopItemUpgrade>().PriceText.text);
        Do("click Bread/Buy");
        Assert.Equal(2, PlayerProfile.Instance.Items[1].Level);
        Assert.Equal((100 - bread.upgrades[1].price).ToString(), Coins());
        var entry = GameObject.Find("Bread").GetComponent<GameShopItemUpgrade>();
        Assert.Equal(bread.upgrades[2].price.ToString(), entry.PriceText.text);
        Assert.Equal("Bread2", entry.FromImage.sprite.name);
        Assert.Equal("Bread3", entry.ToImage.sprite.name);
    }

    [Fact]
    public void TheThirdLevelIsTheMaximum()
    {
        PlayerPrefs.SetInt("Gold", 1000);
        OpenShop();
        // Two buys raise Milk from 1 to 3 for 50 and then 100. 1000 − 150 = 850, formatted with
        // "n0" to match the display.
        Do("click Milk/Buy\nclick Milk/Buy");
        Assert.Equal(3, PlayerProfile.Instance.Items[0].Level);
        Assert.Equal((1000 - 50 - 100).ToString("n0"), Coins());
        var milk = GameObject.Find("Milk").GetComponent<GameShopItemUpgrade>();
        // At the maximum level the buy button is hidden and the maximum text is shown.
        Assert.False(milk.BuyButton.gameObject.activeSelf);
        Assert.True(milk.MaximumUpgradeText.activeSelf);
        Assert.Equal("Milk3", milk.FromImage.sprite.name);
    }

    [Fact]
    public void AnUpgradeDearerThanTheCoinsOffersTheCoinTab()
    {
        OpenShop();
        Do("click Shampoo/Buy");
        // Shampoo, item 24, costs more than the 100 coins, so its level stays at 1 and a popup
        // offers coins.
        Assert.Equal(1, PlayerProfile.Instance.Items[24].Level);
        Assert.Contains("Popup <Open>", Show());
        Do("click Yes");
        Assert.True(ShopPage.Instance.GoldPanel.activeSelf);
        Assert.False(ShopPage.Instance.ItemsPanel.activeSelf);
    }

    [Fact]
    public void TheLevelIsKeptAcrossARestart()
    {
        // A fresh random folder gives the child process its own working directory, where it keeps
        // PlayerPrefs.txt.
        var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        string Run(string actions)
        {
            var start = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "example.dll"))
            {
                WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true,
            };
            using (var example = Process.Start(start))
            {
                example.StandardInput.Write(actions);
                // Closing stdin ends the child's input. Reading all of stdout before WaitForExit
                // keeps a full pipe from stalling both processes.
                example.StandardInput.Close();
                var output = example.StandardOutput.ReadToEnd();
                example.WaitForExit();
                return output;
            }
        }
        Run("click Shop\nwait 0.1\nclick Bread/Buy\n");
        var shown = Run("show\n");
        // The second run starts from the saved state: 40 gold left means the Bread upgrade took 60
        // of 100.
        Assert.Contains("GoldAmount \"40\"", shown);
        // The saved file holds the key ItemBaghali1 with the level "2".
        Assert.Contains("\"Item" + "Baghali1\": \"2\"", File.ReadAllText(Path.Combine(folder, "PlayerPrefs.txt")));
    }

    [Fact]
    public void ACoinSalesmanIsBoughtAndSelected()
    {
        // 600 gold minus the Agha price leaves the 100 checked below, so Agha costs 500.
        PlayerPrefs.SetInt("Gold", 600);
        OpenShop("SalesManTab");
        Do("click Agha/Buy");
        Assert.True(PlayerProfile.Instance.SalesManDatas[ESalesManTypes.Agha].Unlocked);
        Assert.Equal(ESalesManTypes.Agha, PlayerProfile.Instance.SalesMan);
        Assert.Equal("100", Coins());
        // The bought salesman shows its Selected child, and selecting Gholam swaps Selected and
        // Select between the two.
        Assert.NotNull(GameObject.Find("Agha/Selected"));
        Assert.Null(GameObject.Find("Gholam/Selected"));
        Do("click Gholam/Select");
        Assert.Equal(ESalesManTypes.Gholam, PlayerProfile.Instance.SalesMan);
        Assert.NotNull(GameObject.Find("Gholam/Selected"));
        Assert.NotNull(GameObject.Find("Agha/Select"));
    }

    [Fact]
    public void ASalesmanShortOfCoinsOffersCoins()
    {
        OpenShop("SalesManTab");
        Do("click Agha/Buy");
        // With only 100 coins, Agha stays locked, a popup opens and the coins are unchanged.
        Assert.False(PlayerProfile.Instance.SalesManDatas[ESalesManTypes.Agha].Unlocked);
        Assert.Contains("Popup <Open>", Show());
        Assert.Equal("100", Coins());
    }

    [Fact]
    public void ATomanSalesmanGoesThroughTheStore()
    {
        OpenShop("SalesManTab");
        var haji = GameObject.Find("Haji").GetComponent<SellerShopItem>();
        // Haji has no coin price, only a toman price of 15000, and buying it logs a store call for
        // the product salesman3.
        Assert.False(haji.PriceText.gameObject.activeSelf);
        Assert.Contains("15000", haji.ToomanPriceText.text);
        haji.BuySaleMan();
        Assert.Contains("android: com.bazaar.purchase.BuyActivity.OpenActivityForPurchase(salesman3, , true, true, false)", Output.ToString());
        // The reply joins the product id from the logged call and a token with a comma. It unlocks
        // Haji and selects it.
        AndroidBridge.Instance.PurhcaseSucceed("salesman3,token");
        Assert.True(PlayerProfile.Instance.SalesManDatas[ESalesManTypes.Haji].Unlocked);
        Assert.Equal(ESalesManTypes.Haji, PlayerProfile.Instance.SalesMan);
    }

    [Fact]
    public void AnInitialisedDesignHasMaximaForTheSalesmanBars()
    {
        var design = new GameDesignData();
        design.Init();
        // Init must set both salesman bar maxima to 10.
        Assert.Equal(10, design.MoreMoneyPercentMAX);
        Assert.Equal(10, design.CostomerExtraTimePercentMAX);
    }

    [Fact]
    public void TheStoreAnswersUnpaidAndNoCoinsCome()
    {
        OpenShop("GoldTab");
        // No purchase reply is sent, so a popup opens and the gold stays at 100.
        Do("click GoldType_2/Buy\nwait 0.1");
        Assert.Contains("Popup <Open>", Show());
        Assert.Equal("100", Coins());
        Assert.Equal(100, PlayerProfile.Instance.Gold);
    }

    [Fact]
    public void ACoinPackAddsItsCoinsWhenTheStoreSaysYes()
    {
        OpenShop("GoldTab");
        GameObject.Find("GoldType_2").GetComponent<GoldShopItemUI>().BuyGold();
        // The coins2 pack adds 120, so 100 becomes 220. The text changes at once, and the profile
        // value is checked after a short wait.
        AndroidBridge.Instance.PurhcaseSucceed("coins2,token");
        Assert.Equal("220", Coins());
        Player.Wait(0.1f);
        Assert.Equal(220, PlayerProfile.Instance.Gold);
        Assert.DoesNotContain("Popup <Open>", Show());
    }

    [Fact]
    public void TheCoinsButtonOpensTheCoinTab()
    {
        Begin();
        Do("click AddCoins\nwait 0.1");
        Assert.True(ShopPage.Instance.GoldPanel.activeSelf);
        Assert.False(ShopPage.Instance.ItemsPanel.activeSelf);
        // AddCoins must switch to the gold panel from the items tab as well.
        Do("click ItemsTab\nclick AddCoins");
        Assert.True(ShopPage.Instance.GoldPanel.activeSelf);
        Assert.False(ShopPage.Instance.ItemsPanel.activeSelf);
    }

    [Fact]
    public void TheBackButtonReturnsToTheMainMenu()
    {
        OpenShop();
        Do("click Back\nwait 1.1");
        Assert.NotNull(GameObject.Find("MainMenu"));
    }

    [Fact]
    public void TheBridgeCallsReachThePhone()
    {
        Begin();
        var bridge = AndroidBridge.Instance;
        bridge.Rate("market://details");
        bridge.SendEmail("a@b.c", "subject", "text");
        bridge.SetAlarm(3, "title", "body", 60);
        bridge.CancelAlarm(3);
        var log = Output.ToString();
        // Each bridge call writes one line naming the native class and method, with its arguments
        // joined by ", ".
        Assert.Contains("android: com.mtz.nativecode.AndroidNative.Rate(market://details)", log);
        Assert.Contains("android: com.mtz.nativecode.AndroidNative.SendEmail(a@b.c, subject, text)", log);
        Assert.Contains("android: com.mtz.nativecode.AndroidNative.SetAlarm(3, title, body, 60)", log);
        Assert.Contains("android: com.mtz.nativecode.AndroidNative.CancenlAlarm(3)", log);
    }
}
