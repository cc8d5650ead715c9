/*
 * Animates a throwaway UI sprite along a curved path between two world positions. The static
 * Create methods instantiate DummyMovePrefab under GameManager's dummy parent and set sprite,
 * scale, an optional Shagerd badge and the endpoints. They then start either a grow-and-shrink
 * pulse followed by the move (isItem) or the move alone. Timing comes from GetEaseFlow and the
 * arch from a sine curve. ReachedDestination turns true when a leg ends, and callers poll it and
 * may chain another leg with MoveToPosition. The non-Tut path halts during Pause and can destroy
 * itself on arrival; the Tut path does neither.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class DummyMove : MonoBehaviour
{
    public Image Image;
    public RectTransform rectTransform;
    public RectTransform imageRectTransform;
    public RectTransform shagerdIconRectTransform;
    public Image ShagerdIcon;
    public GameObject ShagerdIconGameObject;
    public bool isItem;

    public float OriginalScale = 1;
    /// <summary>
    /// Every leg takes this many seconds, regardless of distance.
    /// </summary>
    private float timeToTravel = 0.55f;
    /// <summary>
    /// Peak offset of the arch, reached halfway through a leg: with Vector3.up the sprite rises one
    /// world unit at the midpoint.
    /// </summary>
    private Vector3 bending = Vector3.up;

    private bool reachedDestination;
    public bool ReachedDestination { get { return reachedDestination; } }
    
    private Vector2 startPosition;
    private Vector2 endPosition;

    /// <summary>
    /// Read only by the non-Tut move when it arrives.
    /// </summary>
    bool destroyAfter = true;

    /// <summary>
    /// The parent is passed with worldPositionStays false, so the prefab keeps its local layout.
    /// The final scale is the prefab's scale × scale × itemScale. MoveToPosition(Vector3, bool)
    /// replaces destroyAfter for later legs.
    /// </summary>
    public static DummyMove CreateDummyMove(Vector3 startPosition, Vector3 endPosition, Sprite sprite, bool isItem, Quaternion rot, float scale, bool byShagerd = false, bool destroyAfter = true , float itemScale = 1)
    {
        var dummyGameObject = Instantiate(GameDesignData.Instance.DummyMovePrefab.gameObject, GameManager.Instance.DummyObjectParrenTransform, false);
        var dummyMove = dummyGameObject.GetComponent<DummyMove>();
        dummyMove.Image.transform.rotation = rot;
        dummyMove.Image.sprite = sprite;
        dummyMove.Image.SetNativeSize();
        // Re-centres the image in the root, so the badge offset below is measured from the centre.
        dummyMove.imageRectTransform.anchoredPosition = Vector2.zero;

        dummyMove.transform.localScale *= scale * itemScale;
        dummyMove.rectTransform.position = startPosition;
        dummyMove.destroyAfter = destroyAfter;
        // Puts the badge at the image's bottom-right corner: a 100×60 image at local scale 1 gives
        // an offset of (50, -30). A badge scale of 1/itemScale (0.5 for itemScale 2) cancels the
        // item scaling on the badge.
        if (byShagerd)
        {
            dummyMove.ShagerdIcon.sprite = GameDesignData.Instance.ShagerdDatas[(int)GameManager.Instance.ActiveShagerd].ShagerdSprite;
            dummyMove.ShagerdIconGameObject.SetActive(true);
            Vector2 offset = new Vector2();
            offset.x =  dummyMove.imageRectTransform.sizeDelta.x / 2 * dummyMove.imageRectTransform.localScale.x;
            offset.y = dummyMove.imageRectTransform.sizeDelta.y / -2 * dummyMove.imageRectTransform.localScale.y;
            dummyMove.shagerdIconRectTransform.anchoredPosition = dummyMove.imageRectTransform.anchoredPosition + offset ;
            var scaleinv = 1 / itemScale;
            dummyMove.shagerdIconRectTransform.localScale = new Vector3(scaleinv, scaleinv, 1);
        }
        else
        {
            dummyMove.ShagerdIconGameObject.SetActive(false);
        }
        dummyMove.startPosition = startPosition;
        dummyMove.endPosition = endPosition;
        dummyMove.reachedDestination = false;
        dummyMove.isItem = isItem;
        dummyMove.StartMove();
        return dummyMove;
    }

    /// <summary>
    /// Same setup as CreateDummyMove, but with no itemScale or destroyAfter, and the badge keeps
    /// its prefab scale; it moves through the Tut coroutines.
    /// </summary>
    public static DummyMove TutCreateDummyMove(Vector3 startPosition, Vector3 endPosition, Sprite sprite, bool isItem, Quaternion rot, float scale, bool byShagerd = false)
    {
        var dummyGameObject = Instantiate(GameDesignData.Instance.DummyMovePrefab.gameObject, GameManager.Instance.DummyObjectParrenTransform, false);
        var dummyMove = dummyGameObject.GetComponent<DummyMove>();
        dummyMove.Image.transform.rotation = rot;
        dummyMove.Image.sprite = sprite;
        dummyMove.Image.SetNativeSize();
        dummyMove.imageRectTransform.anchoredPosition = Vector2.zero;

        dummyMove.transform.localScale *= scale;
        dummyMove.rectTransform.position = startPosition;
        if (byShagerd)
        {
            dummyMove.ShagerdIcon.sprite = GameDesignData.Instance.ShagerdDatas[(int)GameManager.Instance.ActiveShagerd].ShagerdSprite;
            dummyMove.ShagerdIconGameObject.SetActive(true);
            Vector2 offset = new Vector2();
            offset.x =  dummyMove.imageRectTransform.sizeDelta.x / 2 * dummyMove.imageRectTransform.localScale.x;
            offset.y = dummyMove.imageRectTransform.sizeDelta.y / -2 * dummyMove.imageRectTransform.localScale.y;
            dummyMove.shagerdIconRectTransform.anchoredPosition = dummyMove.imageRectTransform.anchoredPosition + offset ;
        }
        else
        {
            dummyMove.ShagerdIconGameObject.SetActive(false);
        }
        dummyMove.startPosition = startPosition;
        dummyMove.endPosition = endPosition;
        dummyMove.reachedDestination = false;
        dummyMove.isItem = isItem;
        dummyMove.TutStartMove();
        return dummyMove;
    }

    /// <summary>
    /// Runs inside Instantiate, before the Create methods use imageRectTransform.
    /// </summary>
    private void Awake()
    {
        imageRectTransform = Image.rectTransform;
    }

    private void StartMove()
    {
        if (isItem)
        {
            StartCoroutine(OnClickAnim());
        }
        else
        {
            StartCoroutine(MoveToPosition());
        }
    }
    
    private void TutStartMove()
    {
        if (isItem)
        {
            StartCoroutine(TutOnClickAnim());
        }
        else
        {
            StartCoroutine(TutMoveToPosition());
        }
    }

    /// <summary>
    /// Grows the scale by 3.5× the original per second up to 1.5×, then shrinks it back. With an
    /// original scale of 1 each half takes about 0.14 s, followed by a 0.2 s hold before the move.
    /// Pause freezes the pulse between steps.
    /// </summary>
    IEnumerator OnClickAnim()
    {
        OriginalScale = transform.localScale.x;
        float targetScale = 1.5f * OriginalScale;
        float scaleSpeed = 3.5f * OriginalScale;
        while (transform.localScale.x < targetScale)
        {
            while (GameManager.Instance.GameState == GameManager.EGameState.Pause)
            {
                yield return new WaitForEndOfFrame();
            }
            transform.localScale = new Vector3(transform.localScale.x + scaleSpeed * Time.deltaTime, transform.localScale.y + scaleSpeed * Time.deltaTime, transform.localScale.z + scaleSpeed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        while (transform.localScale.x > OriginalScale)
        {
            while (GameManager.Instance.GameState == GameManager.EGameState.Pause)
            {
                yield return new WaitForEndOfFrame();
            }
            transform.localScale =  new Vector3(transform.localScale.x - scaleSpeed * Time.deltaTime, transform.localScale.y - scaleSpeed * Time.deltaTime, transform.localScale.z - scaleSpeed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        // The shrink loop can end up to one frame's step below OriginalScale, so the scale is set
        // exactly here.
        transform.localScale = new Vector3(OriginalScale,OriginalScale,OriginalScale);
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(MoveToPosition());
    }

    /// <summary>
    /// Same pulse as OnClickAnim but with no pause check, followed by the Tut move.
    /// </summary>
    IEnumerator TutOnClickAnim()
    {
        OriginalScale = transform.localScale.x;
        float targetScale = 1.5f * OriginalScale;
        float scaleSpeed = 3.5f * OriginalScale;
        while (transform.localScale.x < targetScale)
        {
            transform.localScale = new Vector3(transform.localScale.x + scaleSpeed * Time.deltaTime, transform.localScale.y + scaleSpeed * Time.deltaTime, transform.localScale.z + scaleSpeed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        while (transform.localScale.x > OriginalScale)
        {
            transform.localScale =  new Vector3(transform.localScale.x - scaleSpeed * Time.deltaTime, transform.localScale.y - scaleSpeed * Time.deltaTime, transform.localScale.z - scaleSpeed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        transform.localScale = new Vector3(OriginalScale,OriginalScale,OriginalScale);
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(TutMoveToPosition());
    }
    
    /// <summary>
    /// Starts a new leg from the current position; this is how legs are chained once
    /// ReachedDestination is true.
    /// </summary>
    public void MoveToPosition(Vector3 end, bool destroyAfter = true)
    {
        startPosition = transform.position;
        endPosition = end;
        reachedDestination = false;
        this.destroyAfter = destroyAfter;
        StartCoroutine(MoveToPosition());
    }
    
    public void TutMoveToPosition(Vector3 end)
    {
        startPosition = transform.position;
        endPosition = end;
        reachedDestination = false;
        StartCoroutine(TutMoveToPosition());
    }
    
    /// <summary>
    /// Each frame adds deltaTime, eases the progress with GetEaseFlow and adds the sine arch. Time
    /// spent paused is not counted. The last frame can push progress past 1, but Vector3.Lerp
    /// clamps t and Clamp01 brings the arch back to zero, so the sprite ends on endPosition.
    /// </summary>
    private IEnumerator MoveToPosition()
    {
        var timeTravelled = 0f;
        while (timeTravelled < timeToTravel)
        {
            while (GameManager.Instance.GameState == GameManager.EGameState.Pause)
            {
                yield return new WaitForEndOfFrame();
            }
            timeTravelled += Time.deltaTime;
            Vector3 currentPos = Vector3.Lerp(startPosition, endPosition, GetEaseFlow(timeTravelled / timeToTravel));
            currentPos.x += bending.x * Mathf.Sin(Mathf.Clamp01(timeTravelled / timeToTravel) * Mathf.PI);
            currentPos.y += bending.y * Mathf.Sin(Mathf.Clamp01(timeTravelled / timeToTravel) * Mathf.PI);
            currentPos.z += bending.z * Mathf.Sin(Mathf.Clamp01(timeTravelled / timeToTravel) * Mathf.PI);

            rectTransform.position = currentPos;
            yield return new WaitForEndOfFrame();

        }

        // Arrival is flagged before the optional Destroy.
        reachedDestination = true;
        if (destroyAfter)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Same as MoveToPosition but it ignores Pause and destroyAfter, so the object stays until its
    /// caller destroys it.
    /// </summary>
    public IEnumerator TutMoveToPosition()
    {
        var timeTravelled = 0f;
        while (timeTravelled < timeToTravel)
        {
            timeTravelled += Time.deltaTime;
            Vector3 currentPos = Vector3.Lerp(startPosition, endPosition, GetEaseFlow(timeTravelled / timeToTravel));
            currentPos.x += bending.x * Mathf.Sin(Mathf.Clamp01(timeTravelled / timeToTravel) * Mathf.PI);
            currentPos.y += bending.y * Mathf.Sin(Mathf.Clamp01(timeTravelled / timeToTravel) * Mathf.PI);
            currentPos.z += bending.z * Mathf.Sin(Mathf.Clamp01(timeTravelled / timeToTravel) * Mathf.PI);

            rectTransform.position = currentPos;
            yield return new WaitForEndOfFrame();
        }

        reachedDestination = true;
    }
    /// <summary>
    /// Cubic ease-in-out from 0–1 to 0–1. For example, 0.25 gives 0.0625 and 0.5 gives 0.5. For
    /// 0.75: (-0.125 + 1) / 2 + 0.5 = 0.9375. An input of 1 gives 1, and 1.1 gives 1.004.
    /// </summary>
    public static float GetEaseFlow(float flow)
    {
        return  flow * 2f < 1f ? flow * flow * flow * 4f : ((flow - 1f) * (flow - 1f) * (flow - 1f) * 8f + 1f) / 2f + 0.5f;
    }

}
