/*
 * Keeps the player's progress in PlayerPrefs behind a singleton made on first use: coins, the
 * chosen salesman, a per-salesman unlock flag, the tutorial flag and item levels. Item levels live
 * in two ItemData arrays, one per environment, built once from GameDesignData's design arrays.
 * Each read of a level or of coins goes back to PlayerPrefs. Static helpers change coins, unlocks
 * and Baghali levels, and the sprite helpers turn a stored level into the sprite of that upgrade.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's coins, item levels, salesmen and tutorial flag, all kept in PlayerPrefs.
/// </summary>
public class PlayerProfile
{
    private static PlayerProfile _instance;
    public static PlayerProfile Instance { get { return _instance ?? (_instance = new PlayerProfile()); } }

    public class SalesManData
    {
        public ESalesManTypes SalesManType;

        public bool Unlocked
        {
            // The first salesman is free.
            get { return PlayerPrefs.GetInt("SalesMan" + SalesManType, SalesManType == 0 ? 1 : 0) == 1; }
            // The key is built from the enum's name, so renaming a salesman type loses its saved
            // flag.
            set { PlayerPrefs.SetInt("SalesMan" + SalesManType, value ? 1 : 0); }
        }
    }

    public Dictionary<ESalesManTypes, SalesManData> SalesManDatas = new Dictionary<ESalesManTypes, SalesManData>();
    private ItemData[] baghaliItems;
    private ItemData[] miveForooshiItems;

    private PlayerProfile()
    {
        // Every enum value gets an entry, so the dictionary lookup in UnlockSalesMan finds any
        // type.
        foreach (ESalesManTypes type in Enum.GetValues(typeof(ESalesManTypes)))
        {
            SalesManDatas[type] = new SalesManData { SalesManType = type };
        }
        // Creating the profile reads GameDesignData.Instance, so that data must be available
        // before the first PlayerProfile.Instance access.
        baghaliItems = CreateItems(Environments.Baghali, GameDesignData.Instance.ItemDesignsBaghali);
        miveForooshiItems = CreateItems(Environments.MiveForooshi, GameDesignData.Instance.ItemDesignsMiveForooshi);
    }

    private static ItemData[] CreateItems(Environments environment, GameDesignData.ItemDesign[] designs)
    {
        var items = new ItemData[designs.Length];
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = new ItemData(environment, designs[i].ItemType);
        }
        return items;
    }

    /// <summary>
    /// The items of the environment being played; the menus and the shop show the Baghali ones.
    /// </summary>
    public ItemData[] Items
    {
        // Picks by reference: the MiveForooshi items come back only when ItemDesigns is that very
        // array, and anything else gives the Baghali ones.
        get { return GameDesignData.Instance.ItemDesigns == GameDesignData.Instance.ItemDesignsMiveForooshi ? miveForooshiItems : baghaliItems; }
    }

    public int Gold
    {
        get { return PlayerPrefs.GetInt("Gold", GameDesignData.Instance.PlayerGoldStart); }
        set
        {
            PlayerPrefs.SetInt("Gold", value);
            AddGoldUI.UpdateGolAmount();
        }
    }

    public ESalesManTypes SalesMan
    {
        get { return (ESalesManTypes)PlayerPrefs.GetInt("ChosenSalesMan", 0); }
        set { PlayerPrefs.SetInt("ChosenSalesMan", (int)value); }
    }

    public bool IsTutorialFinished
    {
        get { return PlayerPrefs.GetInt("TutorialFinished", 0) == 1; }
    }

    public void FinishedTutorial()
    {
        PlayerPrefs.SetInt("TutorialFinished", 1);
    }

    public static void AddGold(int amount)
    {
        Instance.Gold += amount;
    }

    public static void SubtractGold(int amount)
    {
        Instance.Gold -= amount;
    }

    public static void UnlockSalesMan(ESalesManTypes salesMan)
    {
        Instance.SalesManDatas[salesMan].Unlocked = true;
    }

    public static void UpgradeItem(int itemType)
    {
        // Only Baghali levels go up here, and itemType is used directly as the array index.
        Instance.baghaliItems[itemType].Level++;
    }

    public static Sprite GetCurrItemSprite(int itemType)
    {
        // Level 1 maps to upgrades[0], so a level of 3 reads upgrades[2]; the design and the item
        // both follow which array ItemDesigns currently is.
        return GameDesignData.Instance.ItemDesigns[itemType].upgrades[Instance.Items[itemType].Level - 1].sprite;
    }

    public static Sprite GetCurrItemSpriteForShop(int itemType)
    {
        return GameDesignData.Instance.ItemDesignsBaghali[itemType].upgrades[Instance.baghaliItems[itemType].Level - 1].sprite;
    }

    public static Sprite GetNextItemSprite(int itemType)
    {
        return GameDesignData.Instance.ItemDesignsBaghali[itemType].upgrades[Instance.baghaliItems[itemType].Level].sprite;
    }
}
