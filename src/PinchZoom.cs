using UnityEngine;

/// <summary>
/// The camera's zoom; flying items are scaled by it so they match the shelf.
/// </summary>
public class PinchZoom : MonoBehaviour
{
    private static PinchZoom _instance;
    public static PinchZoom Instance { get { return _instance ?? (_instance = FindObjectOfType<PinchZoom>()); } }

    private float startSize;

    private void Awake()
    {
        startSize = Camera.main.orthographicSize;
    }

    /// <summary>
    /// 1 at the start; a camera zoomed in (smaller orthographicSize) gives more.
    /// </summary>
    public float CurrentScale()
    {
        return startSize / Camera.main.orthographicSize;
    }

    private void OnDestroy()
    {
        _instance = null;
    }
}
