/*
 * Holds the selected world index and fires a slide animation when it changes. It fills the image
 * and title for the index given to LoadInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldSelector : MonoBehaviour
{
    public Animator animator;

    public Image image;
    public Text titleText;

    public Sprite[] worlds;


    int selectedIndex;

    public int SelectedIndex
    {
        get
        {
            return selectedIndex;
        }
        set
        {
            // Setting the same value fires no trigger. A higher value fires "goleft" and a lower
            // one fires "goright". The setter does not change the image or the title.
            if (selectedIndex == value)
            {
                return;
            }

            if (selectedIndex < value)
            {
                animator.SetTrigger("goleft");
            }
            else
            {
                animator.SetTrigger("goright");
            }

            selectedIndex = value;
        }
    }

    void ChangeContent()
    {
        // An index outside worlds throws here.
        image.sprite = worlds[selectedIndex];
        titleText.text = GameDesignData.Instance.EnvironmentNames[selectedIndex];
    }

    public void LoadInfo(int index)
    {
        selectedIndex = index;
        ChangeContent();
    }
}
