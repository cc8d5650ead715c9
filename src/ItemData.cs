using UnityEngine;

/// <summary>
/// One item of the player's shelf; its upgrade level (1 to 3) is kept in PlayerPrefs.
/// </summary>
public class ItemData
{
    public int ItemType;
    private string key;

    public ItemData(Environments environment, int itemType)
    {
        ItemType = itemType;
        key = "Item" + environment + itemType;
    }

    public int Level
    {
        get { return PlayerPrefs.GetInt(key, 1); }
        set { PlayerPrefs.SetInt(key, value); }
    }
}
