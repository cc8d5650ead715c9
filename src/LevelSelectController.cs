/*
 * Builds the level grid for the world chosen in GameDesignData and marks each level passed,
 * current or locked from its stars. It then sizes the scroll content and scrolls to the current
 * level. A click on a locked slot shows the message. Any other click drops the curtain, stores the
 * level index and starts the game one second later.
 */
using UnityEngine;

public class LevelSelectController : MonoBehaviour
{
    public GameObject levelSlotPrefab;
    public LevelInfoSlot slot;

    public RectTransform contentTransform;

    public GameObject message;

    // Use this for initialization
    void Start()
    {
        Loader.Instance.CurtainUp();
        LevelInfo[] worldLevels = null;
        // World indexes other than 1 and 2 fall back to world1.
        switch (GameDesignData.Instance.WorldIndex)
        {
            case 0:
            default:
                worldLevels = GameDesignData.Instance.world1;
                break;
            case 1:
                worldLevels = GameDesignData.Instance.world2;
                break;
            case 2:
                worldLevels = GameDesignData.Instance.world3;
                break;
        }

        int currentLevel = -1;

        // Starts true so that a first level with zero stars is Current. After that it holds
        // whether the previous level has stars.
        bool nextIsCurrent = true;

        for (int i = 0; i < worldLevels.Length; i++)
        {
            LevelInfoSlot li;
            // The first level reuses the slot already in the scene. The others are cloned from the
            // prefab into the content and named after that slot with their index appended.
            if(i == 0)
            {
                li = slot;
            }
            else
            {
                li = Instantiate<GameObject>(levelSlotPrefab, contentTransform).GetComponent<LevelInfoSlot>();
                li.transform.localScale = Vector3.one;
                li.name = slot.name + i;
            }

            li.OnClick += slot_OnClick;
            LevelState ls = LevelState.Passed;

            // With stars 3, 0, 2, 0 the states are Passed, Current, Passed, Current, and
            // currentLevel ends at 3, the last Current level.
            if (worldLevels[i].Stars == 0)
            {
                if (nextIsCurrent)
                {
                    currentLevel = i;
                    ls = LevelState.Current;
                }
                else
                {
                    ls = LevelState.Locked;
                }
            }

            li.Activate(
                0,
                i,
                worldLevels[i].Stars,
                ls
            );

            nextIsCurrent = worldLevels[i].Stars > 0;
        }

        // Four slots per row, rounded up: 10 levels give 2 full rows plus 1 for the remainder, so
        // the height is 45 + 150 × 3 = 495.
        int rows = worldLevels.Length / 4;
        if (worldLevels.Length % 4 > 0)
        {
            rows++;
        }

        float newHeight = (45 + 150 * rows);

        contentTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, newHeight);

        if (currentLevel != -1)
        {
            // The 1-based row of the current level, rounded up. Level index 5 gives 6 / 4 = 1,
            // plus 1 for the remainder, so row 2 and the content moves by 140.
            int currentRow = (currentLevel + 1) / 4;
            if ((currentLevel + 1) % 4 > 0)
            {
                currentRow++;
            }

            contentTransform.anchoredPosition = new Vector2(0, (currentRow - 1) * 140);
        }

    }

    private void slot_OnClick(int levelIndex, LevelState state)
    {
        if (state == LevelState.Locked)
        {
            message.SetActive(true);
        }
        else
        {
            Loader.Instance.CurtainDown(true);
            GameDesignData.Instance.LevelIndex = levelIndex;
            // Invoke finds GoToGamePlay by its name string, so renaming that method breaks this
            // delayed call.
            Invoke("GoToGamePlay", 1f);
        }
    }

    public void CloseMessage()
    {
        message.SetActive(false);
    }

    void GoToGamePlay()
    {
        // WorldIndex is cast straight to Environments.
        MySceneManager.Instance.StartGame((Environments)GameDesignData.Instance.WorldIndex);
    }


    public void BakcButton_Click()
    {
        Loader.Instance.CurtainDown(false);
        Invoke("GoToPrevScene", 1f);
    }

    void GoToPrevScene()
    {
        MySceneManager.Instance.OpenWorldsPage();
    }
}
