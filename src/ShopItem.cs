/*
 * A tappable shop item. A quick tap asks GameManager to deliver this item's ItemType to a
 * customer. If GameManager does not allow tapping, a press shows a no-tap indicator at the pointer
 * position instead. Every sprite in ItemSpriteRenderers is drawn with the sprite PlayerProfile
 * returns for ItemType, set once in Awake and again whenever UpdateItem is called.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShopItem : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public SpriteRenderer[] ItemSpriteRenderers;
    public int              ItemType;

    private float           _originalScale = 0;
    /// <summary>
    /// Reads localScale.x on first access and caches it; a cached value of zero counts as unset, so
    /// a zero scale is read again on every access.
    /// </summary>
    public float            OriginalScale       { get { if (_originalScale != 0) return _originalScale; else return _originalScale = transform.localScale.x; } }

    public Vector3          offset;

    private Collider2D      collider2D;
    public Collider2D       Collider2D          { get { return collider2D ?? (collider2D = GetComponent<Collider2D>()); } }

    /// <summary>
    /// Enabling or disabling the collider decides whether 2D raycasts, and so pointer events, reach
    /// this item.
    /// </summary>
    public void AcceptInput(bool accept)
    {
        if (collider2D == null) collider2D = GetComponent<Collider2D>();
        collider2D.enabled = accept;
    }

    private float onDownTime;

    public void OnPointerDown(PointerEventData pointerEvent)
    {
        // Multi-touch presses are ignored and leave onDownTime unchanged.
        if (Input.touchCount > 1) return;
        if (GameManager.Instance.CanTap)
        {
            onDownTime = Time.time; // for dumm tap prevention
        }else
            GameManager.Instance.ShowNoTapIndictator(pointerEvent.position);
        
    }

    public void OnPointerUp(PointerEventData pointerEvent)
    {
        // Only a release within 0.2 seconds of the recorded press counts as a tap; for example,
        // down at 5.0 and up at 5.15 delivers, while up at 5.3 does nothing.
        if (Time.time - onDownTime < 0.2f)
        {
            GameManager.Instance.DeliverToCostumer(ItemType);
        }
    }

    public void AcceptedAnim()
    {

    }

    public void UpdateItem()
    {

        var pro = PlayerProfile.Instance;
        if (pro == null) Debug.Log("profile is null");
        if (pro.Items == null) Debug.Log("profile items is null");
        for (int i = 0; i < ItemSpriteRenderers.Length; i++)
        {
            ItemSpriteRenderers[i].sprite = PlayerProfile.GetCurrItemSprite(ItemType);
        }
    }

    private void Awake()
    {
        collider2D = GetComponent<Collider2D>();
        var pro =  PlayerProfile.Instance;
        if (pro == null)
        Debug.Log("profile is null");
        if(pro.Items == null)
            Debug.Log("profile items is null");
        // Unlike UpdateItem, null entries in the array are skipped here.
        for (int i = 0; i < ItemSpriteRenderers.Length; i++)
        {
            if (ItemSpriteRenderers[i] != null)
                ItemSpriteRenderers[i].sprite = PlayerProfile.GetCurrItemSprite(ItemType);
        }
    }
}
