using UnityEngine;

/// <summary>
/// The tutorial's dialog box, shown and hidden through the "Open" and "Close" animator triggers.
/// </summary>
public class ShowInstructions : MonoBehaviour
{
    private static ShowInstructions _instance;
    public static ShowInstructions Instance { get { return _instance ?? (_instance = FindObjectOfType<ShowInstructions>()); } }

    public FarsiText Text;

    public void Open(string text)
    {
        Text.text = text;
        GetComponent<Animator>().SetTrigger("Open");
    }

    public void Close()
    {
        GetComponent<Animator>().SetTrigger("Close");
    }

    private void OnDestroy()
    {
        _instance = null;
    }
}
