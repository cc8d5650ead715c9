/*
 * Plays a heart-breaking animation through the Animator's BreakHeart trigger on a lazily found
 * instance that is cached statically and cleared on destroy.
 */
using UnityEngine;

public class BrokenHeartAnim : MonoBehaviour
{
    private static BrokenHeartAnim _instance;
    public static BrokenHeartAnim Instance { get { return _instance ?? (_instance = FindObjectOfType<BrokenHeartAnim>()); } }


    private Animator animator;
    private void Awake()
    {
        animator = GetComponent<Animator>();
    }
    public void StartAnimation()
    {
        animator.SetTrigger("BreakHeart");
    }
    public void EndAnim()
    {
        
    }

    private void OnDestroy()
    {
        _instance = null;
    }
}
