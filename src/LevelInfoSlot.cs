/*
 * Shows one level button in the level list with its 1-based number, its row of stars and a
 * background sprite for its state. It reports clicks with the level index and state that Activate
 * stored.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelInfoSlot : MonoBehaviour
{
    public Image backImage;
    public Image[] starsImage;
    public Text levelNumberText;

    public Sprite fullStar;
    public Sprite emptyStar;

    public Sprite passed;
    public Sprite current;
    public Sprite locked;

    public event Action<int, LevelState> OnClick;

    private LevelState state;
    private int levelIndex;

    /// <summary>
    /// With stars set to 2 and three star images, the row reads full, full, empty. Locked and
    /// Current levels hide every star. A stars value above the image count fills all the stars.
    /// </summary>
    public void Activate(int worldIndex, int levelIndex, int stars, LevelState state)
    {
        this.state = state;
        this.levelIndex = levelIndex;
        levelNumberText.text = (levelIndex + 1).ToString();

        for (int i = 0; i < starsImage.Length; i++)
        {
            if(state == LevelState.Locked || state == LevelState.Current)
            {
                starsImage[i].enabled = false;
            }
            else
            {
                starsImage[i].enabled = true;
                if(i < stars)
                {
                    starsImage[i].sprite = fullStar;
                }
                else
                {
                    starsImage[i].sprite = emptyStar;
                }
            }
        }

        // A state other than these three leaves the background sprite as it was.
        switch (state)
        {
            case LevelState.Passed:
                backImage.sprite = passed;
                break;

            case LevelState.Current:
                backImage.sprite = current;
                break;
            case LevelState.Locked:
                backImage.sprite = locked;
                break;
        }
    }

    public void Button_Click()
    {
        // Nothing happens when no listener is attached.
        if(OnClick != null)
        {
            OnClick(levelIndex, state);
        }
    }
}
