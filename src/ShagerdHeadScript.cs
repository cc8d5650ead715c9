/*
 * Moves a UI head image around the screen. It flies to a point on a circle around the screen
 * centre and then keeps circling with a question mark shown, or it flies to a shop item's collider
 * point on screen and then raises ReachedDestination. Every public entry point stops all running
 * coroutines first, so only one movement runs at a time. Each flight eases from the current
 * position toward its target, with a sine bump along bending. The Tut variants match the others
 * except that they never wait on the game state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ShagerdHeadScript : MonoBehaviour
{
    public Image ShagerdHeadImage;

    /// <summary>
    /// The instance is found in the scene on first access and cleared in OnDestroy.
    /// </summary>
    private static ShagerdHeadScript _instance;
    public static ShagerdHeadScript Instance
    {
        get { return _instance ?? (_instance = FindObjectOfType<ShagerdHeadScript>()); }
    }

    /// <summary>
    /// RotateSpeed is in radians per second and Radius is in the same screen units as
    /// rectTransform.position.
    /// </summary>
    private float RotateSpeed = 6f;
    private float Radius = 100f;
    private Animator animator;


    /// <summary>
    /// The movement coroutines need the cached RectTransform and the animation calls need the
    /// Animator, so this must run before any of them.
    /// </summary>
    private void Awake()
    {
        animator = GetComponent<Animator>();
        rectTransform = GetComponent<RectTransform>();
    }

    private Vector2 _centre;
    /// <summary>
    /// The angle persists across searches, so each new search starts from where the last one
    /// stopped circling.
    /// </summary>
    private float _angle;

    private Vector3 startPosition;
    private Vector3 endPosition;
    /// <summary>
    /// The bump is bending times sin(pi·t), so it is zero at the start and end and one unit up at
    /// mid-flight.
    /// </summary>
    private Vector3 bending = Vector3.up;
    private RectTransform rectTransform;
    public float TimeToTravel = 1.5f;

    public GameObject SearchonQuestionMArk;

    /// <summary>
    /// Cleared when a flight starts and set when it ends. It is also set after Searching's approach
    /// flight, so it reads true while the head circles.
    /// </summary>
    private bool reachedDestination;

    /// <summary>
    /// Resets the arrival flag, restarts the search loop and shows the sprite of the active
    /// shagerd.
    /// </summary>
    public void StartAnimation()
    {
        SearchonQuestionMArk.SetActive(false);
        animator.SetBool("Active", true);
        animator.SetTrigger("StartShagerd");

        reachedDestination = false;
        StopAllCoroutines();
        StartCoroutine(Searching());
        ShagerdHeadImage.sprite = GameDesignData.Instance.ShagerdDatas[(int) GameManager.Instance.ActiveShagerd].ShagerdSprite;
    }

    public void TutStartAnimation()
    {
        SearchonQuestionMArk.SetActive(false);
        animator.SetBool("Active", true);
        animator.SetTrigger("StartShagerd");

        reachedDestination = false;
        StopAllCoroutines();
        StartCoroutine(TutSearching());
        ShagerdHeadImage.sprite = GameDesignData.Instance.ShagerdDatas[(int)GameManager.Instance.ActiveShagerd].ShagerdSprite;
    }

    /// <summary>
    /// Stops movement and hides the question mark; the arrival flag keeps its last value.
    /// </summary>
    public void EndAnimation()
    {
        StopAllCoroutines();

        SearchonQuestionMArk.SetActive(false);
        animator.SetBool("Active", false);
        animator.SetTrigger("EndShagerd");
    }

    /// <summary>
    /// The collider offset is scaled by the item's x scale only, then by the zoom. For example, an
    /// offset of (0.2, 0.5) with a localScale.x of 2 and a zoom of 1.5 aims at the item position
    /// plus (0.6, 1.5, 0), converted to screen space.
    /// </summary>
    public void GoAfterItem(int item)
    {
        SearchonQuestionMArk.SetActive(false);

        StopAllCoroutines();
        reachedDestination = false;
        Vector3 offset = new Vector3(SceneInterface.Instance.ShopItems[item].Collider2D.offset.x,
                           SceneInterface.Instance.ShopItems[item].Collider2D.offset.y, 0)*SceneInterface.Instance.ShopItems[item].transform.localScale.x;
        float scale = PinchZoom.Instance.CurrentScale();
        endPosition = RectTransformUtility.WorldToScreenPoint(Camera.main, SceneInterface.Instance.ShopItems[item].transform.position + offset*scale);
        StartCoroutine(MoveToPosition(item, offset, scale));
    }

    public void TutGoAfterItem(int item)
    {
        SearchonQuestionMArk.SetActive(false);

        StopAllCoroutines();
        reachedDestination = false;
        Vector3 offset = new Vector3(SceneInterface.Instance.ShopItems[item].Collider2D.offset.x,
                           SceneInterface.Instance.ShopItems[item].Collider2D.offset.y, 0) * SceneInterface.Instance.ShopItems[item].transform.localScale.x;
        float scale = PinchZoom.Instance.CurrentScale();
        endPosition = RectTransformUtility.WorldToScreenPoint(Camera.main, SceneInterface.Instance.ShopItems[item].transform.position + offset * scale);
        StartCoroutine(TutMoveToPosition(item, offset, scale));
    }

    public bool ReachedDestination { get { return reachedDestination; } }

    /// <summary>
    /// The target is recomputed from the item every frame, so the flight follows camera moves. The
    /// stop test, however, uses the target computed once at the start. The flight ends when
    /// TimeToTravel elapses or when the head is within 1 unit of that first target.
    /// </summary>
    private IEnumerator MoveToPosition(int item, Vector3 offset, float scale)
    {
        StopCoroutine("Searching");
        SearchonQuestionMArk.SetActive(false);

        float timeTravelled = 0;

        Vector3 targetPosition = RectTransformUtility.WorldToScreenPoint(Camera.main, SceneInterface.Instance.ShopItems[item].transform.position + offset*scale);
        while (timeTravelled < TimeToTravel && Vector3.Distance(rectTransform.position, targetPosition) > 1)
        {
            // The lerp start is reset to the current position each frame, so the eased factor is
            // applied to the remaining distance. At t = 0.25 the head moves 0.0625 of what is
            // left.
            startPosition = rectTransform.position;
            // While paused the loop only waits; time resumes with the next frame's deltaTime.
            while (GameManager.Instance.GameState == GameManager.EGameState.Pause)
                yield return new WaitForEndOfFrame();

            timeTravelled += Time.deltaTime;

            Vector3 currentTargetPosition = RectTransformUtility.WorldToScreenPoint(Camera.main, SceneInterface.Instance.ShopItems[item].transform.position + offset*scale);
            Vector3 currentPos = Vector3.Lerp(startPosition, currentTargetPosition, GetEaseFlow(timeTravelled/TimeToTravel));
            currentPos.x += bending.x * Mathf.Sin(Mathf.Clamp01(timeTravelled / TimeToTravel) * Mathf.PI);
            currentPos.y += bending.y * Mathf.Sin(Mathf.Clamp01(timeTravelled / TimeToTravel) * Mathf.PI);
            currentPos.z += bending.z * Mathf.Sin(Mathf.Clamp01(timeTravelled / TimeToTravel) * Mathf.PI);
            rectTransform.position = currentPos;
            yield return new WaitForEndOfFrame();
        }
        reachedDestination = true;
    }

    /// <summary>
    /// Same flight as MoveToPosition without the pause wait.
    /// </summary>
    private IEnumerator TutMoveToPosition(int item, Vector3 offset, float scale)
    {
        StopCoroutine("Searching");
        SearchonQuestionMArk.SetActive(false);

        float timeTravelled = 0;
        Vector3 targetPosition = RectTransformUtility.WorldToScreenPoint(Camera.main, SceneInterface.Instance.ShopItems[item].transform.position + offset * scale);
        while (timeTravelled < TimeToTravel && Vector3.Distance(rectTransform.position, targetPosition) > 1)
        {
            startPosition = rectTransform.position;

            timeTravelled += Time.deltaTime;

            Vector3 currentTargetPosition = RectTransformUtility.WorldToScreenPoint(Camera.main, SceneInterface.Instance.ShopItems[item].transform.position + offset * scale);
            Vector3 currentPos = Vector3.Lerp(startPosition, currentTargetPosition, GetEaseFlow(timeTravelled / TimeToTravel));
            currentPos.x += bending.x * Mathf.Sin(Mathf.Clamp01(timeTravelled / TimeToTravel) * Mathf.PI);
            currentPos.y += bending.y * Mathf.Sin(Mathf.Clamp01(timeTravelled / TimeToTravel) * Mathf.PI);
            currentPos.z += bending.z * Mathf.Sin(Mathf.Clamp01(timeTravelled / TimeToTravel) * Mathf.PI);
            rectTransform.position = currentPos;
            yield return new WaitForEndOfFrame();
        }
        reachedDestination = true;
    }

    /// <summary>
    /// Fixed-target flight used by Searching, with the same stop rule and pause wait.
    /// </summary>
    private IEnumerator MoveToPosition(Vector3 endPosition)
    {
        StopCoroutine("Searching");
        SearchonQuestionMArk.SetActive(false);

        float timeTravelled = 0;

        while (timeTravelled < TimeToTravel && Vector3.Distance(rectTransform.position, endPosition) > 1)
        {
            startPosition = rectTransform.position;

            while (GameManager.Instance.GameState == GameManager.EGameState.Pause)
                yield return new WaitForEndOfFrame();

            timeTravelled += Time.deltaTime;

            Vector3 currentPos = Vector3.Lerp(startPosition, endPosition, GetEaseFlow(timeTravelled / TimeToTravel));
            currentPos.x += bending.x * Mathf.Sin(Mathf.Clamp01(timeTravelled / TimeToTravel) * Mathf.PI);
            currentPos.y += bending.y * Mathf.Sin(Mathf.Clamp01(timeTravelled / TimeToTravel) * Mathf.PI);
            currentPos.z += bending.z * Mathf.Sin(Mathf.Clamp01(timeTravelled / TimeToTravel) * Mathf.PI);
            rectTransform.position = currentPos;
            yield return new WaitForEndOfFrame();
        }
        reachedDestination = true;
    }

    private IEnumerator TutMoveToPosition(Vector3 endPosition)
    {
        StopCoroutine("Searching");
        SearchonQuestionMArk.SetActive(false);

        float timeTravelled = 0;

        while (timeTravelled < TimeToTravel && Vector3.Distance(rectTransform.position, endPosition) > 1)
        {
            startPosition = rectTransform.position;

            timeTravelled += Time.deltaTime;

            Vector3 currentPos = Vector3.Lerp(startPosition, endPosition, GetEaseFlow(timeTravelled / TimeToTravel));
            currentPos.x += bending.x * Mathf.Sin(Mathf.Clamp01(timeTravelled / TimeToTravel) * Mathf.PI);
            currentPos.y += bending.y * Mathf.Sin(Mathf.Clamp01(timeTravelled / TimeToTravel) * Mathf.PI);
            currentPos.z += bending.z * Mathf.Sin(Mathf.Clamp01(timeTravelled / TimeToTravel) * Mathf.PI);
            rectTransform.position = currentPos;
            yield return new WaitForEndOfFrame();
        }
        reachedDestination = true;
    }

    /// <summary>
    /// The centre uses integer halves of the screen size, so 1920x1080 gives (960, 540). Sine
    /// drives x and cosine drives y, so angle 0 is (960, 640), directly above the centre, and
    /// increasing the angle moves clockwise.
    /// </summary>
    public IEnumerator Searching()
    {
        _centre = new Vector2(Screen.width / 2, Screen.height / 2);
        Vector2 offset = new Vector2(Mathf.Sin(_angle), Mathf.Cos(_angle)) * Radius;
        endPosition = _centre + offset;
        // Yielding the nested enumerator runs the whole approach flight before circling starts.
        yield return MoveToPosition(endPosition);
        SearchonQuestionMArk.SetActive(true);
        while (true)
        {
            // Circling waits for any state other than Play, a stricter test than the flights'
            // pause check.
            while (GameManager.Instance.GameState != GameManager.EGameState.Play)
                yield return new WaitForEndOfFrame();

            // At 6 radians per second one full turn takes about 1.05 seconds.
            _angle += RotateSpeed * Time.deltaTime;
            // The angle is in radians: one whole turn is 2 pi.
            if (_angle > 2 * Mathf.PI)
                _angle -= 2 * Mathf.PI;
            offset = new Vector2(Mathf.Sin(_angle), Mathf.Cos(_angle)) * Radius;
            Vector2 currentPos = _centre + offset;
            rectTransform.position = currentPos;
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Same search as Searching, with no game-state waits in the approach or the circling.
    /// </summary>
    public IEnumerator TutSearching()
    {
        _centre = new Vector2(Screen.width / 2, Screen.height / 2);
        Vector2 offset = new Vector2(Mathf.Sin(_angle), Mathf.Cos(_angle)) * Radius;
        endPosition = _centre + offset;
        yield return TutMoveToPosition(endPosition);
        SearchonQuestionMArk.SetActive(true);
        while (true)
        {
            _angle += RotateSpeed * Time.deltaTime;
            if (_angle > 2 * Mathf.PI)
                _angle -= 2 * Mathf.PI;
            offset = new Vector2(Mathf.Sin(_angle), Mathf.Cos(_angle)) * Radius;
            Vector2 currentPos = _centre + offset;
            rectTransform.position = currentPos;
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Cubic ease-in-out that equals 4f³ below 0.5 and 4(f−1)³+1 from 0.5 upward. It gives 0 at 0,
    /// 0.5 at 0.5, 0.9375 at 0.75 and 1 at 1. Past 1 it rises slightly above 1, but Vector3.Lerp
    /// clamps its factor.
    /// </summary>
    public static float GetEaseFlow(float flow)
    {
        return (flow * 2) < 1 ? (flow * flow * flow * 4) : (((flow - 1) * (flow - 1) * (flow - 1) * 8) + 1) / 2 + .5f;
    }

    /// <summary>
    /// Clearing the static field makes the next Instance access search the scene again instead of
    /// returning a destroyed object.
    /// </summary>
    private void OnDestroy()
    {
        _instance = null;
    }
}
