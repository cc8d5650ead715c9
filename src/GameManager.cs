/*
 * Runs one level as a state machine in Pause, Play or End. Start either hands control to the
 * tutorial or opens the apprentice popup. StartGame(int), given an apprentice index, starts the
 * spawn coroutine, which switches to Play and feeds waves of customers into the three Costumer
 * slots. While in Play, Update advances the level clock, the candy and apprentice fills and the
 * tap block, and it ends the level at its duration. Player taps and the apprentice both serve
 * through Deliver, which scores and may pay gold. A customer whose time runs out calls
 * CostumerLeft, which takes a life. Reaching End stops every coroutine on this object.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs a level of the game scene: customers by the design's waves, taps on the shelf, the candy,
/// the apprentice, lives, and the stars when the level's time is up.
/// </summary>
public class GameManager : MonoBehaviour
{
    public enum EGameState
    {
        Play,
        Pause,
        End,
    }

    private static GameManager _instance;
    /// <summary>
    /// Found lazily on first use and cleared in OnDestroy, so the next scene's GameManager is found
    /// afresh.
    /// </summary>
    public static GameManager Instance { get { return _instance ?? (_instance = FindObjectOfType<GameManager>()); } }

    /// <summary>
    /// Set to true when the tutorial starts. Being static, it belongs to no single GameManager
    /// object.
    /// </summary>
    public static bool TutorialMode;

    /// <summary>
    /// Starts in Pause, so Update and taps do nothing until SpawnCostumers switches to Play after
    /// the start delay.
    /// </summary>
    public EGameState GameState = EGameState.Pause;
    public float shokolatTimer;

    public Costumer Costumer1;
    public Costumer Costumer2;
    public Costumer Costumer3;
    /// <summary>
    /// Builds a new array on each read. Its index plus 1 is the customer number passed to
    /// SceneInterface.
    /// </summary>
    public Costumer[] Costumers { get { return new[] { Costumer1, Costumer2, Costumer3 }; } }

    public Transform DummyObjectParrenTransform;
    public ChoosShagerdPopUp ShagerdPopUp;
    public Image ShagerdHeadImageOnButton;
    public Image ShagerdFill;
    public GameObject NoTapIndicator;
    public Text ScoreText;
    public Text LivesText;
    public int Lives = 3;

    public GameDesignData.ShagerdData.EShagerdType ActiveShagerd;

    private bool canTap = true;
    public bool CanTap { get { return canTap; } }

    private int score;
    private int served;
    private int missed;
    private float levelTime;
    private float shagerdTimer;
    private float shagerdHelpEnd;
    private bool shagerdHelping;
    private float wrongTapPenalty;
    private float canTapAgainTime;
    private readonly List<float> wrongTaps = new List<float>();

    /// <summary>
    /// The enum is cast to an int index, so the ShagerdDatas order must match EShagerdType. The
    /// SalesMan lookup depends in the same way on the ESalesManTypes order.
    /// </summary>
    private GameDesignData.ShagerdData Shagerd { get { return GameDesignData.Instance.ShagerdDatas[(int)ActiveShagerd]; } }

    private GameDesignData.SalesManData SalesMan { get { return GameDesignData.Instance.SalesManDatas[(int)PlayerProfile.Instance.SalesMan]; } }

    private void Start()
    {
        wrongTapPenalty = GameDesignData.Instance.WrongTapPenaltyTime;
        UpdateTexts();
        // The tutorial runs only when the profile marks it unfinished and the scene holds a
        // Tutorial. Otherwise the normal start runs.
        if (!PlayerProfile.Instance.IsTutorialFinished && Tutorial.Instance != null)
        {
            TutorialMode = true;
            Tutorial.Instance.StartTut();
        }
        else
        {
            StartGame();
        }
    }

    /// <summary>
    /// The normal start: the curtain goes up on the apprentice popup.
    /// </summary>
    public void StartGame()
    {
        Loader.Instance.CurtainUp();
        ShagerdPopUp.Open();
    }

    public void StartGame(int shagerd)
    {
        // Applies the chosen apprentice's sprite to the button and the fill, and its travel time
        // to the head, before customers start spawning.
        ActiveShagerd = (GameDesignData.ShagerdData.EShagerdType)shagerd;
        ShagerdHeadImageOnButton.sprite = Shagerd.ShagerdSprite;
        ShagerdFill.sprite = Shagerd.ShagerdSprite;
        ShagerdHeadScript.Instance.TimeToTravel = Shagerd.TimeToItem;
        StartCoroutine(SpawnCostumers());
    }

    /// <summary>
    /// The waves come in order; once they are done the last one goes on until the level's time is up.
    /// </summary>
    private IEnumerator SpawnCostumers()
    {
        yield return new WaitForSeconds(GameDesignData.Instance.GameStartDelay);
        AudioManager.Instance.PlayMusicClip(GameDesignData.Instance.GameMusicAudioClips[Random.Range(0, GameDesignData.Instance.GameMusicAudioClips.Length)]);
        SceneInterface.Instance.StartGame();
        GameState = EGameState.Play;
        // This loop never ends on its own. The wave index is clamped to the last wave, so with 3
        // waves, waveIndex 5 uses Waves[2]. Only EndPlay's StopAllCoroutines stops it.
        for (int waveIndex = 0; ; waveIndex++)
        {
            var wave = GameDesignData.Instance.Waves[Mathf.Min(waveIndex, GameDesignData.Instance.Waves.Length - 1)];
            for (int i = 0; i < wave.CustomerNum; i++)
            {
                yield return new WaitForSeconds(Random.Range(wave.CustomerIntervalMin, wave.CustomerIntervalMax));
                Costumer costumer;
                // When the limit is reached or no slot is free, it retries every frame. The
                // interval wait has already passed, so the customer appears as soon as a slot
                // frees.
                while ((costumer = FreeCostumer(wave.MaxNumCustomerAtOnce)) == null)
                    yield return new WaitForEndOfFrame();
                // Items are drawn from ItemDesigns rather than the world-specific lists used for
                // the shelf.
                var items = GameDesignData.Instance.ItemDesigns;
                // The salesman's CostomerExtraTimePercent scales every wait drawn from the wave's
                // range.
                float waitTime = Random.Range(wave.CustomerWaithLengthMin, wave.CustomerWaithLengthMax) * (1 + SalesMan.CostomerExtraTimePercent / 100);
                costumer.Spawn(items[Random.Range(0, items.Length)].ItemType, Random.Range(0, GameDesignData.Instance.CostomerDatas.Length), waitTime, wave);
            }
        }
    }

    private Costumer FreeCostumer(int maxAtOnce)
    {
        var costumers = Costumers;
        // A slot counts as busy while its object is active, not while IsActive is true. A served
        // customer keeps holding its slot during Leave's 1.2 s delay. For example, with max 2 and
        // one busy slot, 3 − 2 = 1 < 2, so one of the two free slots is picked at random.
        var free = costumers.Where(c => !c.gameObject.activeSelf).ToArray();
        if (costumers.Length - free.Length >= maxAtOnce)
            return null;
        return free.Length == 0 ? null : free[Random.Range(0, free.Length)];
    }

    private void Update()
    {
        // The no-tap sign is hidden every frame while taps are allowed, even outside Play. It
        // therefore stays visible only during a block.
        if (canTap)
            NoTapIndicator.SetActive(false);
        if (GameState != EGameState.Play)
            return;
        levelTime += Time.deltaTime;
        shokolatTimer += Time.deltaTime;
        // The candy fill falls from 1 to 0 as shokolatTimer climbs to the cooldown, clamped at
        // both ends.
        CandyButton.Instance.CandyFill.fillAmount = 1 - Mathf.Clamp01(shokolatTimer / GameDesignData.Instance.ShokolatDesignData.ShokolatCooldown);
        if (!shagerdHelping)
            shagerdTimer += Time.deltaTime;
        // While the apprentice helps, the fill shows the share of help time left: 3 s left of 6
        // gives 0.5. Otherwise it shows cooldown progress, clamped to 0–1.
        ShagerdFill.fillAmount = shagerdHelping ? (shagerdHelpEnd - Time.time) / Shagerd.ShagerdHelpTime : Mathf.Clamp01(shagerdTimer / Shagerd.ShagerdCooldown);
        // The block ends on the real clock (Time.time), while the level clock advances only during
        // Play.
        if (!canTap && Time.time >= canTapAgainTime)
            canTap = true;
        if (levelTime >= GameDesignData.Instance.CurrentLevel.duration)
            EndLevel();
    }

    /// <summary>
    /// A tap on a shelf item: it goes to a waiting customer who wants it, else it counts as wrong.
    /// </summary>
    public void DeliverToCostumer(int itemType)
    {
        if (GameState != EGameState.Play || !canTap)
            return;
        if (!Deliver(itemType, false))
            WrongTap();
    }

    /// <summary>
    /// Serves the first customer in slot order who is active and wants itemType; anyone else
    /// wanting the same item keeps waiting. Random.Range(0, 100) gives an int from 0 to 99, so a
    /// chance of 30 succeeds on 30 of those 100 values.
    /// </summary>
    private bool Deliver(int itemType, bool byShagerd)
    {
        var costumers = Costumers;
        for (int i = 0; i < costumers.Length; i++)
        {
            var costumer = costumers[i];
            if (!costumer.IsActive || costumer.ItemType != itemType)
                continue;
            SceneInterface.Instance.DeliverToCostumer(itemType, i + 1, byShagerd);
            costumer.Served();
            AudioManager.Instance.PlaySound(GameDesignData.Instance.CorrectItem);
            // Profile item levels are 1-based, so level 1 picks upgrades[0].
            var upgrade = GameDesignData.Instance.ItemDesigns[itemType].upgrades[PlayerProfile.Instance.Items[itemType].Level - 1];
            served++;
            score += Mathf.RoundToInt(costumer.Wave.eachCustomerScore * upgrade.scoreMultiplyer);
            if (Random.Range(0, 100) < costumer.Wave.GetGoldChancePercent + SalesMan.GetGoldExtraPercent)
                PlayerProfile.AddGold(Mathf.RoundToInt(costumer.Wave.GoldAmountBase * upgrade.goldMultiplyer * CoinsMultiplyer()));
            UpdateTexts();
            return true;
        }
        return false;
    }

    private float CoinsMultiplyer()
    {
        // The first window that contains the current level time wins. With no such window the
        // multiplier is 1.
        var window = GameDesignData.Instance.coinsKInTime.FirstOrDefault(k => k.IsInTime(levelTime));
        return window == null ? 1 : window.coinMultiplyer;
    }

    /// <summary>
    /// WrongTapLimit wrong taps within TimeLengthOfConsecutiveWrongTaps block the taps for the
    /// penalty, which grows each time up to WrongTapPenaltyMaxTime.
    /// </summary>
    private void WrongTap()
    {
        // For example, with a limit of 3 and a 2 s window, wrong taps at 0 s, 1 s and 1.5 s leave
        // three entries and start a block. The list is then cleared, so counting starts over. Taps
        // made during a block never reach this method.
        AudioManager.Instance.PlaySound(GameDesignData.Instance.WrongItem);
        wrongTaps.Add(Time.time);
        // Taps are pruned after the new one is added, dropping any older than the window.
        wrongTaps.RemoveAll(t => Time.time - t > GameDesignData.Instance.TimeLengthOfConsecutiveWrongTaps);
        if (wrongTaps.Count < GameDesignData.Instance.WrongTapLimit)
            return;
        wrongTaps.Clear();
        canTap = false;
        canTapAgainTime = Time.time + wrongTapPenalty;
        // This block lasts the current penalty, and the raised value applies to the next one.
        // Starting at 2 with an increase of 1 and a max of 4, blocks last 2, 3, 4, 4 seconds.
        wrongTapPenalty = Mathf.Min(wrongTapPenalty + GameDesignData.Instance.WrongTapPenaltyIncrease, GameDesignData.Instance.WrongTapPenaltyMaxTime);
    }

    public void ShowNoTapIndictator(Vector2 position)
    {
        NoTapIndicator.transform.position = position;
        NoTapIndicator.SetActive(true);
    }

    /// <summary>
    /// The apprentice button: once the fill is full the apprentice serves on its own for its help time.
    /// </summary>
    public void ShagerdButton()
    {
        // The apprentice starts only in Play, only when it is not already helping, and only once
        // the cooldown has filled.
        if (GameState != EGameState.Play || shagerdHelping || shagerdTimer < Shagerd.ShagerdCooldown)
            return;
        StartCoroutine(ShagerdHelp());
    }

    private IEnumerator ShagerdHelp()
    {
        shagerdHelping = true;
        shagerdHelpEnd = Time.time + Shagerd.ShagerdHelpTime;
        AudioManager.Instance.PlaySound(GameDesignData.Instance.ShagerdUseAudioClip);
        ShagerdHeadScript.Instance.StartAnimation();
        // Each pass waits for an active customer, sends the head to that item, waits for arrival,
        // delivers, then waits the help interval. The deadline is checked only between passes, so
        // help can run past shagerdHelpEnd.
        while (Time.time < shagerdHelpEnd)
        {
            var costumer = Costumers.FirstOrDefault(c => c.IsActive);
            if (costumer == null)
            {
                yield return new WaitForEndOfFrame();
                continue;
            }
            int item = costumer.ItemType;
            ShagerdHeadScript.Instance.GoAfterItem(item);
            while (!ShagerdHeadScript.Instance.ReachedDestination)
                yield return new WaitForEndOfFrame();
            // The result is ignored. If that customer left in the meantime and no one else wants
            // the item, nothing is served and no wrong tap is counted.
            Deliver(item, true);
            ShagerdHeadScript.Instance.StartAnimation();
            yield return new WaitForSeconds(Shagerd.ShagerdHelpInterval);
        }
        ShagerdHeadScript.Instance.EndAnimation();
        // The cooldown restarts only once help has ended.
        shagerdTimer = 0;
        shagerdHelping = false;
    }

    public void CostumerLeft()
    {
        // Every timed-out customer counts as missed and costs a life. At zero lives or fewer, play
        // ends and the loss popup's action opens the levels page.
        missed++;
        Lives--;
        BrokenHeartAnim.Instance.StartAnimation();
        UpdateTexts();
        if (Lives <= 0)
        {
            EndPlay();
            AudioManager.Instance.PlaySound(GameDesignData.Instance.GameOverSound);
            BasePopup.OpenPopup(AddGoldUI.EScene.InGame, MySceneManager.Instance.OpenLevelsPage, false, true,
                "باختی!", "مشتری‌ها رفتند و جانی نماند.");
        }
    }

    /// <summary>
    /// The share of served customers against the level's starsPercent gives the stars; the better
    /// result is kept.
    /// </summary>
    private void EndLevel()
    {
        EndPlay();
        var level = GameDesignData.Instance.CurrentLevel;
        // With no customers the share is 0. With 7 served and 3 missed it is 0.7, and each
        // starsPercent entry at or below it adds a star: {0.5, 0.7, 0.9} gives 2.
        float share = served + missed == 0 ? 0 : (float)served / (served + missed);
        int stars = level.starsPercent.Count(p => share >= p);
        // The stored stars only ever go up.
        if (stars > level.Stars)
            level.Stars = stars;
        BasePopup.OpenPopup(AddGoldUI.EScene.InGame, NextLevel, false, true,
            "پایان مرحله", "ستاره‌ها: " + stars);
    }

    private void EndPlay()
    {
        // Once in End, Update and taps stop. Every coroutine on this object stops too, including
        // spawning and apprentice help.
        GameState = EGameState.End;
        StopAllCoroutines();
        ShagerdHeadScript.Instance.EndAnimation();
    }

    private void NextLevel()
    {
        // After a world's last level the worlds page opens. Otherwise the level index goes up and
        // the current environment's scene is started again.
        if (GameDesignData.Instance.IsCurrentLevelLastLevelInWorld())
        {
            MySceneManager.Instance.OpenWorldsPage();
        }
        else
        {
            GameDesignData.Instance.LevelIndex++;
            MySceneManager.Instance.StartGame(MySceneManager.Instance.CurrentEnv);
        }
    }

    private void UpdateTexts()
    {
        ScoreText.text = score.ToString();
        LivesText.text = Lives.ToString();
    }

    public IEnumerator TutSHagerdFill()
    {
        // The tutorial fill rises from 0 to 1 over about 2 seconds, then is set to exactly 1.
        for (float fill = 0; fill < 1; fill += Time.deltaTime / 2)
        {
            ShagerdFill.fillAmount = fill;
            yield return new WaitForEndOfFrame();
        }
        ShagerdFill.fillAmount = 1;
    }

    public IEnumerator TutShagerdEmptyFill()
    {
        while (ShagerdFill.fillAmount > 0)
        {
            // Drains the fill by deltaTime / 15 per frame, so a full bar empties in about 15
            // seconds.
            ShagerdFill.fillAmount -= Time.deltaTime / 15;
            yield return new WaitForEndOfFrame();
        }
    }

    private void OnDestroy()
    {
        _instance = null;
    }
}
