/*
 * Raises or lowers a screen curtain through the Animator triggers "Up" and "Down", hiding the
 * loading sign on the way up and showing it on the way down only when asked.
 */
using UnityEngine;

/// <summary>
/// The curtain between screens, with its loading sign. Kept across scenes.
/// </summary>
public class Loader : MonoBehaviour
{
    private static Loader _instance;
    public static Loader Instance { get { return _instance ?? (_instance = FindObjectOfType<Loader>()); } }

    public Animator Curtain;
    public GameObject LoadingSign;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void CurtainUp()
    {
        LoadingSign.SetActive(false);
        Curtain.SetTrigger("Up");
    }

    public void CurtainDown(bool showLoading = false)
    {
        LoadingSign.SetActive(showLoading);
        Curtain.SetTrigger("Down");
    }

    private void OnDestroy()
    {
        // Clearing the cache makes the next Instance call search the scene again.
        _instance = null;
    }
}
