/*
 * Runs the tutorial as one long coroutine started by StartTut. It opens dialogs[0] through
 * dialogs[8] in order, so the array needs at least nine entries. Between steps it moves
 * PointingFinger and InteractButton over the current target and waits for a press. Clicked, wired
 * to the buttons, sets the shared clicked flag that WaitForButton polls. Scripted customer,
 * delivery, candy and helper routines on other singletons play fixed orders. At the end it marks
 * the tutorial finished, leaves tutorial mode and starts the normal game.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    public Button       InteractButton;
    public Button       FullScreenButton;
    public GameObject   AllScreenBlockGameObject;
    public GameObject   PointingFinger;
    public Transform    PointerTransform;

    [Multiline]
    public string[]     dialogs;
    

    private static Tutorial _instance;
    /// <summary>
    /// Looks the component up in the scene on first access; OnDestroy clears the cache, so a later
    /// access searches again.
    /// </summary>
    public static Tutorial Instance { get { return _instance??(_instance = FindObjectOfType<Tutorial>()); } }


    /// <summary>
    /// Set by Clicked and consumed by WaitForButton.
    /// </summary>
    private bool clicked = false;


    /// <summary>
    /// Raises the loader curtain, then runs the whole tutorial sequence as a coroutine on this
    /// object.
    /// </summary>
    public void StartTut()
    {
       Loader.Instance.CurtainUp();
        StartCoroutine(TutorialFirstSegment());
    }

    /// <summary>
    /// Endpoints for ShowCostomerBar, which slides the finger from start down to end.
    /// </summary>
    public RectTransform start;
    public RectTransform end;

    public IEnumerator TutorialFirstSegment()
    {
        // Random.Range with int arguments excludes the upper bound, so the index falls in 0 to
        // Length - 1.
        AudioManager.Instance.PlayMusicClip(
            GameDesignData.Instance.GameMusicAudioClips[
                UnityEngine.Random.Range(0, GameDesignData.Instance.GameMusicAudioClips.Length)]
            );

        // 135 degrees is the finger angle used for the item and customer steps; it changes to -45
        // for the candy step.
        PointerTransform.rotation = Quaternion.Euler(0,0,135);
        // Both helper images take the first ShagerdDatas entry, so that array must not be empty.
        GameManager.Instance.ShagerdHeadImageOnButton.sprite = GameDesignData.Instance.ShagerdDatas[0].ShagerdSprite;
        GameManager.Instance.ShagerdFill.sprite = GameDesignData.Instance.ShagerdDatas[0].ShagerdSprite;
        
        SceneInterface.Instance.StartGame();
        yield return new WaitForSeconds(3f);
        ShowInstructions.Instance.Open(dialogs[0]);
        yield return new WaitForSeconds(0.5f);
        // Each dialog step repeats one pattern: open the text, wait 0.5 s, enable the full-screen
        // button, wait for a press, then hide the button, close the text and wait 0.5 s.
        FullScreenButton.gameObject.SetActive(true);
        yield return WaitForButton();
        FullScreenButton.gameObject.SetActive(false);
        ShowInstructions.Instance.Close();
        yield return new WaitForSeconds(0.5f);
        ShowInstructions.Instance.Open(dialogs[1]);
        yield return new WaitForSeconds(0.5f);
        FullScreenButton.gameObject.SetActive(true);
        yield return WaitForButton();
        FullScreenButton.gameObject.SetActive(false);
        ShowInstructions.Instance.Close();
        yield return new WaitForSeconds(0.5f);

        // The item number passed here also sets the finger position and the delivery below, so
        // these values must change together.
        GameManager.Instance.Costumer1.Tutorial1(9, 0);
        yield return new WaitForSeconds(1f);
        ShowInstructions.Instance.Open(dialogs[2]);
        yield return new WaitForSeconds(0.5f);
        // Not awaited, so the finger animation runs while the dialog waits for a press; it shares
        // PointingFinger with the steps below.
        StartCoroutine(ShowCostomerBar());
        FullScreenButton.gameObject.SetActive(true);
        yield return WaitForButton();
        FullScreenButton.gameObject.SetActive(false);
        ShowInstructions.Instance.Close();
        yield return new WaitForSeconds(0.5f);
        ShowInstructions.Instance.Open(dialogs[3]);
        yield return new WaitForSeconds(0.5f);
        FullScreenButton.gameObject.SetActive(true);
        yield return WaitForButton();
        FullScreenButton.gameObject.SetActive(false);
        ShowInstructions.Instance.Close();
        yield return new WaitForSeconds(0.5f);

        PointingFinger.SetActive(true);
        PointingFinger.GetComponent<RectTransform>().position = SceneInterface.Instance.ItemScreenPosition(9);
        // The finger only points, while InteractButton placed on the same spot takes the press.
        InteractButton.GetComponent<RectTransform>().position = SceneInterface.Instance.ItemScreenPosition(9);

        InteractButton.gameObject.SetActive(true);
        yield return WaitForButton();

        PointingFinger.SetActive(false);
        // In every TutDeliverToCostumer call here, the second argument matches the number of the
        // customer object that was set up.
        DummyMove dummy = SceneInterface.Instance.TutDeliverToCostumer(9, 1);

        yield return new WaitForSeconds(1.2f);
        // The moving dummy is destroyed after the 1.2 s wait that lets it play.
        Destroy(dummy.gameObject);
        // Runs on the customer's own object, so the tutorial does not wait for the disappear
        // sequence to finish.
        GameManager.Instance.Costumer1.StartCoroutine(GameManager.Instance.Costumer1.TutorialDisAppearSequence());
        yield return new WaitForSeconds(1f);

        GameManager.Instance.Costumer2.Tutorial1(23, 1);
        InteractButton.GetComponent<RectTransform>().position = SceneInterface.Instance.ItemScreenPosition(23);
        PointingFinger.GetComponent<RectTransform>().position = SceneInterface.Instance.ItemScreenPosition(23); 

        PointingFinger.SetActive(true);
        InteractButton.gameObject.SetActive(true);
        yield return WaitForButton(); 

        PointingFinger.SetActive(false);
        dummy = SceneInterface.Instance.TutDeliverToCostumer(23, 2);
        yield return new WaitForSeconds(1.2f); 
        Destroy(dummy.gameObject);
        GameManager.Instance.Costumer2.StartCoroutine(GameManager.Instance.Costumer2.TutorialDisAppearSequence());
        yield return new WaitForSeconds(1f); 

        GameManager.Instance.Costumer1.Tutorial1(14, 3);
        InteractButton.GetComponent<RectTransform>().position = SceneInterface.Instance.ItemScreenPosition(14);
        PointingFinger.GetComponent<RectTransform>().position = SceneInterface.Instance.ItemScreenPosition(14);

        PointingFinger.SetActive(true);
        InteractButton.gameObject.SetActive(true);
        yield return WaitForButton(); 

        PointingFinger.SetActive(false);
        dummy = SceneInterface.Instance.TutDeliverToCostumer(14, 1);
        yield return new WaitForSeconds(1.2f); 
        Destroy(dummy.gameObject);
        GameManager.Instance.Costumer1.StartCoroutine(GameManager.Instance.Costumer1.TutorialDisAppearSequence());
        // Hidden before the timer-bar explanation, because the next steps take presses through
        // FullScreenButton instead.
        InteractButton.gameObject.SetActive(false);

        GameManager.Instance.Costumer2.Tutorial2(19,8);

        yield return new WaitForSeconds(2.5f);
        // Points at Costumer2's timer bar after a 2.5 s wait.
        PointingFinger.GetComponent<RectTransform>().position = GameManager.Instance.Costumer2.TimerBarImage.GetComponent<RectTransform>().position;
        PointingFinger.SetActive(true);
        ShowInstructions.Instance.Open(dialogs[4]);
        yield return new WaitForSeconds(0.5f);
        FullScreenButton.gameObject.SetActive(true);
        yield return WaitForButton();
        FullScreenButton.gameObject.SetActive(false);
        ShowInstructions.Instance.Close();
        yield return new WaitForSeconds(0.5f);

        // Together with the wait above, this gives a 1.5 s pause between these two dialogs.
        yield return new WaitForSeconds(1f);
        ShowInstructions.Instance.Open(dialogs[5]);
        yield return new WaitForSeconds(0.5f);
        FullScreenButton.gameObject.SetActive(true);
        yield return WaitForButton();
        FullScreenButton.gameObject.SetActive(false);
        ShowInstructions.Instance.Close();
        yield return new WaitForSeconds(0.5f);
        ShowInstructions.Instance.Open(dialogs[6]);
        yield return new WaitForSeconds(0.5f);
        FullScreenButton.gameObject.SetActive(true);
        yield return WaitForButton();
        FullScreenButton.gameObject.SetActive(false);
        ShowInstructions.Instance.Close();
        yield return new WaitForSeconds(0.5f);
        // Yielding the enumerator runs FillBar as a nested coroutine, so the candy step begins
        // only once the bar is full.
        yield return CandyButton.Instance.FillBar();

        InteractButton.gameObject.SetActive(true);
        InteractButton.GetComponent<RectTransform>().position = CandyButton.Instance.CandyFill.transform.position;
        PointerTransform.rotation = Quaternion.Euler(0, 0, -45);
        PointingFinger.GetComponent<RectTransform>().position = CandyButton.Instance.CandyFill.GetComponent<RectTransform>().position;

        PointingFinger.SetActive(true);
        yield return WaitForButton();
        PointingFinger.SetActive(false);
        InteractButton.gameObject.SetActive(false);

        // Started on CandyButton and not awaited; the 1.2 s wait below covers it.
        CandyButton.Instance.StartCoroutine(CandyButton.Instance.TutDeliverCandy(2));
        yield return new WaitForSeconds(1.2f);

        GameManager.Instance.Costumer2.StartCoroutine(GameManager.Instance.Costumer2.Tutorial2EmptyFill2());
        yield return new WaitForSeconds(2f);

        ShowInstructions.Instance.Open(dialogs[7]);
        yield return new WaitForSeconds(0.5f);
        FullScreenButton.gameObject.SetActive(true);
        yield return WaitForButton();
        FullScreenButton.gameObject.SetActive(false);
        ShowInstructions.Instance.Close();
        yield return new WaitForSeconds(0.5f);

        // Finger and button move onto the helper fill so it can be pressed once it is ready.
        PointingFinger.GetComponent<RectTransform>().position = GameManager.Instance.ShagerdFill.transform.position;
        InteractButton.gameObject.GetComponent<RectTransform>().position = GameManager.Instance.ShagerdFill.transform.position;
        PointingFinger.SetActive(true);
        InteractButton.gameObject.SetActive(true);

        // Presses made while the fill is still running do not count, because WaitForButton clears
        // the flag when it starts.
        yield return GameManager.Instance.TutSHagerdFill();

        AudioManager.Instance.PlaySound(GameDesignData.Instance.ShagerdReadyAudioClip);
        InteractButton.gameObject.SetActive(true);
        yield return WaitForButton();
        PointingFinger.SetActive(false);
        // The emptying runs on GameManager in parallel while the helper animation starts.
        GameManager.Instance.StartCoroutine(GameManager.Instance.TutShagerdEmptyFill());
        InteractButton.gameObject.SetActive(false);

        ShagerdHeadScript.Instance.TutStartAnimation();
        yield return new WaitForSeconds(3f);

        ShagerdHeadScript.Instance.TutGoAfterItem(19);

        // Polled once per frame, with no time limit, until the helper reports that it has arrived;
        // only then is the delivery spawned.
        while (!ShagerdHeadScript.Instance.ReachedDestination)
        {
            yield return new WaitForEndOfFrame();
        }
        // The third argument is true only for deliveries made by the helper.
        dummy = SceneInterface.Instance.TutDeliverToCostumer(19, 2, true);
        ShagerdHeadScript.Instance.TutStartAnimation();

        yield return new WaitForSeconds(1.2f);
        Destroy(dummy.gameObject);
        GameManager.Instance.Costumer2.StartCoroutine(GameManager.Instance.Costumer2.TutorialDisAppearSequence());

        yield return new WaitForSeconds(2f);
        GameManager.Instance.Costumer3.Tutorial3(3, 5);
        yield return new WaitForSeconds(5f);

        ShagerdHeadScript.Instance.TutGoAfterItem(3);
        while (!ShagerdHeadScript.Instance.ReachedDestination)
        {
            yield return new WaitForEndOfFrame();
        }
        dummy = SceneInterface.Instance.TutDeliverToCostumer(3, 3, true);
        ShagerdHeadScript.Instance.TutStartAnimation();
        yield return new WaitForSeconds(1.2f); 
        Destroy(dummy.gameObject);
        GameManager.Instance.Costumer3.StartCoroutine(GameManager.Instance.Costumer3.TutorialDisAppearSequence());

        // Begins right after Costumer3 starts leaving, with no pause between them.
        GameManager.Instance.Costumer1.Tutorial3(24, 6);
        yield return new WaitForSeconds(5f);

        ShagerdHeadScript.Instance.TutGoAfterItem(24);
        while (!ShagerdHeadScript.Instance.ReachedDestination)
        {
            yield return new WaitForEndOfFrame();
        }
        dummy = SceneInterface.Instance.TutDeliverToCostumer(24, 1, true);
        ShagerdHeadScript.Instance.TutStartAnimation();
        yield return new WaitForSeconds(1.2f);
        Destroy(dummy.gameObject);
        GameManager.Instance.Costumer1.StartCoroutine(GameManager.Instance.Costumer1.TutorialDisAppearSequence());

        ShagerdHeadScript.Instance.EndAnimation();
        yield return new WaitForSeconds(2f);
        ShowInstructions.Instance.Open(dialogs[8]);
        yield return new WaitForSeconds(1f);
        FullScreenButton.gameObject.SetActive(true);
        yield return WaitForButton();
        FullScreenButton.gameObject.SetActive(false);
        ShowInstructions.Instance.Close();
        yield return new WaitForSeconds(2f);
        // The order matters: the profile records completion and tutorial mode is cleared before
        // the curtain falls and the normal game starts one second later.
        PlayerProfile.Instance.FinishedTutorial();
        GameManager.TutorialMode = false;
        Loader.Instance.CurtainDown();
        yield return new WaitForSeconds(1f);
        GameManager.Instance.StartGame();
    }

    /// <summary>
    /// Hooked to the tutorial buttons; a press only counts while WaitForButton is running.
    /// </summary>
    public void Clicked()
    {
        clicked = true;
    }

    /// <summary>
    /// Waits for Clicked, then resets the flag so the next wait needs a new press; a click made
    /// before the wait begins does not count.
    /// </summary>
    private IEnumerator WaitForButton()
    {
        clicked = false;
        while (!clicked)
        {
            yield return new WaitForEndOfFrame();
        }
        clicked = false;
    }

    private void OnDestroy()
    {
        // Clears the cached instance so it does not keep pointing at a destroyed object.
        _instance = null;
    }
    
    /// <summary>
    /// Moves the finger down at 100 units per second and hides it once its y is at or below end.
    /// For example, a start 300 units above end takes about 3 s. Hiding PointingFinger here also
    /// hides it for any step that shows it during that time.
    /// </summary>
    private IEnumerator ShowCostomerBar()
    {
        RectTransform pointerTransform = PointingFinger.GetComponent<RectTransform>();
        pointerTransform.position = start.position;
        PointingFinger.SetActive(true);
        while (pointerTransform.position.y > end.position.y)
        {
            Vector3 pos = pointerTransform.position; 
            pos.y -= 100f* Time.deltaTime;
            pointerTransform.position = pos;
            yield return new WaitForEndOfFrame();
        }
        PointingFinger.SetActive(false);
    }
}
