using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A customer at the counter: wants one item and waits for it, shown on the timer bar. The slot is
/// free again once its object is hidden.
/// </summary>
public class Costumer : MonoBehaviour
{
    public Image FaceImage;
    public Image ItemImage;
    public Image TimerBarImage;

    private bool isActive;
    /// <summary>
    /// True while the customer waits for its item.
    /// </summary>
    public bool IsActive { get { return isActive; } }

    public int ItemType;
    public GameDesignData.Wave Wave;

    private GameDesignData.CostomerData data;
    private float waitLength;
    private float waitTimer;

    public void Spawn(int itemType, int costomerDataIndex, float waitTime, GameDesignData.Wave wave)
    {
        StopAllCoroutines();
        ItemType = itemType;
        Wave = wave;
        data = GameDesignData.Instance.CostomerDatas[costomerDataIndex];
        waitLength = waitTimer = waitTime;
        FaceImage.sprite = data.FaceSprite;
        ItemImage.sprite = PlayerProfile.GetCurrItemSprite(itemType);
        TimerBarImage.fillAmount = 1;
        gameObject.SetActive(true);
        isActive = true;
        PlayClip(data.Entry);
    }

    private void Update()
    {
        if (!isActive || GameManager.Instance.GameState != GameManager.EGameState.Play)
            return;
        waitTimer -= Time.deltaTime;
        TimerBarImage.fillAmount = Mathf.Clamp01(waitTimer / waitLength);
        if (waitTimer <= 0)
        {
            StartCoroutine(Leave(data.ExitSad));
            GameManager.Instance.CostumerLeft();
        }
    }

    public void ReceivingCandy()
    {
        GetComponent<Animator>().SetTrigger("Candy");
    }

    /// <summary>
    /// The sweet fills the customer's patience up again.
    /// </summary>
    public void AddToWaitTime()
    {
        waitTimer = waitLength;
        TimerBarImage.fillAmount = 1;
    }

    public void Served()
    {
        StartCoroutine(Leave(data.ExitHappy));
    }

    /// <summary>
    /// Waits for the item's flight to land before the customer goes.
    /// </summary>
    private IEnumerator Leave(AudioClip[] clips)
    {
        isActive = false;
        PlayClip(clips);
        yield return new WaitForSeconds(1.2f);
        gameObject.SetActive(false);
    }

    private void PlayClip(AudioClip[] clips)
    {
        if (clips != null && clips.Length > 0)
            AudioManager.Instance.PlaySound(clips[Random.Range(0, clips.Length)]);
    }

    /// <summary>
    /// A tutorial customer: comes wanting the item and waits, as the game is paused.
    /// </summary>
    public void Tutorial1(int itemType, int costomerDataIndex)
    {
        Spawn(itemType, costomerDataIndex, 1, null);
    }

    /// <summary>
    /// A tutorial customer whose timer bar runs down while the game is paused, for the sweet to fill.
    /// </summary>
    public void Tutorial2(int itemType, int costomerDataIndex)
    {
        Tutorial1(itemType, costomerDataIndex);
        StartCoroutine(EmptyFill(0.3f));
    }

    public IEnumerator Tutorial2EmptyFill2()
    {
        return EmptyFill(0.5f);
    }

    /// <summary>
    /// A tutorial customer for the apprentice to serve.
    /// </summary>
    public void Tutorial3(int itemType, int costomerDataIndex)
    {
        Tutorial1(itemType, costomerDataIndex);
    }

    public IEnumerator TutorialDisAppearSequence()
    {
        return Leave(data.ExitHappy);
    }

    private IEnumerator EmptyFill(float to)
    {
        while (TimerBarImage.fillAmount > to)
        {
            TimerBarImage.fillAmount -= Time.deltaTime / 4;
            yield return new WaitForEndOfFrame();
        }
    }
}
