using UnityEngine;

/// <summary>
/// The shelf of the game scene: its items by item type, where they show on the screen and the
/// flights that take them to a customer (1, 2 or 3).
/// </summary>
public class SceneInterface : MonoBehaviour
{
    private static SceneInterface _instance;
    public static SceneInterface Instance { get { return _instance ?? (_instance = FindObjectOfType<SceneInterface>()); } }

    public ShopItem[] ShopItems;

    /// <summary>
    /// Puts each item's current upgrade on the shelf and lets the player tap them.
    /// </summary>
    public void StartGame()
    {
        foreach (var item in ShopItems)
        {
            item.UpdateItem();
            item.AcceptInput(true);
        }
    }

    public Vector3 ItemScreenPosition(int item)
    {
        return RectTransformUtility.WorldToScreenPoint(Camera.main, ShopItems[item].transform.position);
    }

    public DummyMove DeliverToCostumer(int item, int costumer, bool byShagerd = false)
    {
        return DummyMove.CreateDummyMove(ItemScreenPosition(item), GameManager.Instance.Costumers[costumer - 1].transform.position,
            PlayerProfile.GetCurrItemSprite(item), true, Quaternion.identity, PinchZoom.Instance.CurrentScale(), byShagerd);
    }

    /// <summary>
    /// The same flight for the tutorial: it moves while the game is paused and is not destroyed.
    /// </summary>
    public DummyMove TutDeliverToCostumer(int item, int costumer, bool byShagerd = false)
    {
        return DummyMove.TutCreateDummyMove(ItemScreenPosition(item), GameManager.Instance.Costumers[costumer - 1].transform.position,
            PlayerProfile.GetCurrItemSprite(item), true, Quaternion.identity, PinchZoom.Instance.CurrentScale(), byShagerd);
    }

    private void OnDestroy()
    {
        _instance = null;
    }
}
