/*
 * Drives the world picker across indexes 0 to 2 with previous and next buttons. Neither click
 * handler clamps the index, so the buttons' interactable state is what keeps it in range. Starting
 * on index 2 shows the message instead of moving on.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldSelectController : MonoBehaviour
{
    public WorldSelector worldSelector;

    public Button prevButton;
    public Button nextButton;


    public GameObject message;

    // Use this for initialization
    void Start()
    {
        Loader.Instance.CurtainUp();
        prevButton.interactable = false;
        // LoadInfo sets the index without firing an animator trigger, and the buttons are then
        // enabled according to that index.
        worldSelector.LoadInfo(GameDesignData.Instance.WorldIndex);

        prevButton.interactable = worldSelector.SelectedIndex > 0;
        nextButton.interactable = worldSelector.SelectedIndex < 2;
    }

    public void PrevButton_Click()
    {
        worldSelector.SelectedIndex--;
        prevButton.interactable = worldSelector.SelectedIndex > 0;
        nextButton.interactable = true;
    }

    public void NextButton_Click()
    {
        worldSelector.SelectedIndex++;
        nextButton.interactable = worldSelector.SelectedIndex < 2;
        prevButton.interactable = true;
    }

    public void StartButton_Click()
    {
        if(worldSelector.SelectedIndex == 2)
        {
            message.SetActive(true);
        }
        else
        {
            // The chosen world is stored before the curtain drops and the delayed scene change
            // runs.
            GameDesignData.Instance.WorldIndex = worldSelector.SelectedIndex;
            Loader.Instance.CurtainDown(false);
            Invoke("GoToNextScene", 1f);
        }
    }

    void GoToNextScene()
    {
        MySceneManager.Instance.OpenLevelsPage();
    }

    public void BakcButton_Click()
    {
        Loader.Instance.CurtainDown(false);
        Invoke("GoToPrevScene", 1f);
    }

    public void CloseMessage()
    {
        message.SetActive(false);
    }

    void GoToPrevScene()
    {
        MySceneManager.Instance.ToMainMenu();
    }
}
