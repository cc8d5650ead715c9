/*
 * Holds the game's tuning data as a ScriptableObject asset that is loaded on demand from
 * Resources, along with per-level records whose star counts are kept in PlayerPrefs. Nested
 * serializable classes group the settings for waves, customers, helpers, items, salesmen and gold
 * packs, and the Inspector edits them. Some lookups depend on current state: ItemDesigns reads the
 * scene manager, and CurrentLevel reads WorldIndex and LevelIndex, which are set from outside.
 * Several properties compute a maximum across helper or salesman entries once and then cache it,
 * and editor context-menu commands fill the three level arrays.
 */
using UnityEngine;


/// <summary>
/// Record for one level inside a world array. worldIndex and levelIndex are saved with the asset
/// and also form the PlayerPrefs key for Stars, so they must match the entry's array position for
/// CurrentLevel lookups and saved stars to refer to the same level.
/// </summary>
[System.Serializable]
public class LevelInfo
{
    public int worldIndex;
    public int levelIndex;
    /// <summary>
    /// Stars is not stored in the asset. It reads and writes a PlayerPrefs int keyed "l" + world +
    /// "-" + level, so world 1, level 7 uses the key "l1-7", and an unset key reads as 0.
    /// </summary>
    public int Stars
    {
        get { return PlayerPrefs.GetInt("l" + worldIndex + "-" + levelIndex, 0); }
        // The setter writes straight to PlayerPrefs. Getter and setter must build the same key, so
        // a format change here has to be made in both, or saved stars stop being found.
        set { PlayerPrefs.SetInt("l"+ worldIndex + "-" + levelIndex, value); }
    }
    /// <summary>
    /// Generated levels get a value from 120 to 220 in steps of 5; see generateWorld1.
    /// </summary>
    public int duration;
    /// <summary>
    /// Three thresholds in ascending order by default. Levels built by the generate commands
    /// replace them with 0, 0.4 and 0.8.
    /// </summary>
    public float[] starsPercent = new float[3]{ 0f, 0.2f, 0.5f};
}

/// <summary>
/// The single design asset, reached through Instance. Public fields are serialized into the asset
/// and edited in the Inspector, so the initializers below only take effect when an asset is created
/// or a field is first added.
/// </summary>
public class GameDesignData : ScriptableObject
{
    #region Plyer Attributes

    [Tooltip("pooli ke bazikone jadid ba shorue bazi daryaft mikone")]
    public int PlayerGoldStart = 100;
    
    [Tooltip("tedad bari ke mitune zarbe khata bezane")]
    public int WrongTapLimit = 5;

    [Tooltip("tedad zarbe khatayash dar che fasele zamani check shavand? msln 5 zarbe khata dar 1 sanie agar etefagh oftad...")]
    public float TimeLengthOfConsecutiveWrongTaps = 1f;

    [Tooltip("bad az khataye bazikon be che modat az lamse safhe mahroom ast?")]
    public float WrongTapPenaltyTime = 3f;

    public float WrongTapPenaltyIncrease = 1f;

    public float WrongTapPenaltyMaxTime = 9f;


    #endregion

    #region Game General

    [Tooltip("fasele makse zamni beyne zadan dokme shory va shorue bazi")]
    public float GameStartDelay=0.1f;
    #endregion

    #region Environments
    public string[] EnvironmentNames;
    #endregion

    #region Wave Attributes

    [Tooltip("How Often Costomer talks on events")]
    public int CostomerTalkChance = 50;

    [Tooltip("How Often Saleman talks on events")]
    public int SalemanTalkChance = 20;


    /// <summary>
    /// Settings for one wave. Init replaces Waves with a single default instance of this class.
    /// </summary>
    [System.Serializable]
    public class Wave
    {
        [Tooltip("dar in moj che tedad moshtari vojud darad?")]
        public int CustomerNum=10;

        [Tooltip("kamtarin fasele zamnie beyne do moshtarie posht sare ham msln ye moshtari miad badi hadeaghal 1 sanie sabr kone ta biad")]
        public float CustomerIntervalMin=0.5f;

        [Tooltip("maximum fasele zamnie beyne do moshtarie posht sare ham msln ye moshtari miad badi hadeaksar 5 sanie sabr kone ta biad")]
        public float CustomerIntervalMax=5;

        [Tooltip("kamtarin andaze zamani ke moshtari sabr mikonad ghabl az in ke tark konad baziro va az bazikon yek jan kam shavad")]
        public float CustomerWaithLengthMin=5;

        public float CustomerWaithLengthMax=10;

        [Tooltip("maximum tedad moshtarie hamzaman beyne 1 va 3")]
        public int MaxNumCustomerAtOnce=3;

        [Tooltip("Rah andakhtane kare har moshtari dar in moj che meghdar be bazikon emtiaz midahad. msln dar moje 10 har moshtari ke rah bendazid shayad bejaye 1 emtiaz 2 emtiaz bedahand")]
        public int  eachCustomerScore=1;

        [Tooltip("ehtemale in ke moshtari bad az in ke karesho rah andakhti behet sekke bede")]
        public int GetGoldChancePercent = 100;

        public int GoldAmountBase = 5;

        /// <summary>
        /// Copies all nine fields one by one, so any field added to Wave must also be added here or
        /// copies will keep its default. A null argument throws NullReferenceException.
        /// </summary>
        public Wave(Wave wave)
        {
            CustomerNum = wave.CustomerNum;
            CustomerIntervalMin = wave.CustomerIntervalMin;
            CustomerIntervalMax = wave.CustomerIntervalMax;

            CustomerWaithLengthMin = wave.CustomerWaithLengthMin;
            CustomerWaithLengthMax = wave.CustomerWaithLengthMax;

            MaxNumCustomerAtOnce = wave.MaxNumCustomerAtOnce;
            eachCustomerScore = wave.eachCustomerScore;

            GetGoldChancePercent = wave.GetGoldChancePercent;
            GoldAmountBase = wave.GoldAmountBase;
        }

        /// <summary>
        /// Leaves every field at its initializer, for example 10 customers arriving 0.5 to 5 apart.
        /// Init uses it to build its one default wave.
        /// </summary>
        public Wave( )
        {
            
        }
    }

    [System.Serializable]
    public class CostomerData
    {
        [Tooltip("esme moshtari")]
        public string ID;

        [Tooltip("sprite ke dar bazi namayesh dade mishvd")]
        public Sprite FaceSprite;

        [Tooltip("hengame zaher shodan ehtemal darad yeki az sedaharo ejra konad")]
        public AudioClip[] Entry;

        [Tooltip("bad az in ke jens ro daryaft kard")]
        public AudioClip[] ExitHappy;

        [Tooltip("bad az in ke bedune daryaft jens baziro tark mikone")]
        public AudioClip[] ExitSad;

     
    }

    public CostomerData[] CostomerDatas;

    public Wave[] Waves;
    #endregion

    #region Shokolat

    /// <summary>
    /// A single shared object rather than an array, so the whole game has one price, one cooldown
    /// and one set of three sprites.
    /// </summary>
    [System.Serializable]
    public class ShokolatData
    {
        [Tooltip("hazineyi ke babat estefade bayad pardakht kone bazikon agar mikhahid rayegan bashe 0 gharar dahid")]
        public int UsePrice;

        public Sprite ShokolatSprite1;
        public Sprite ShokolatSprite2;
        public Sprite ShokolatSprite3;

        [Tooltip("bad az estefade cheghadr tool mikeshad ta dobare ghabel estefade beshavad")]
        public float ShokolatCooldown=30;
    }

    public ShokolatData ShokolatDesignData;
    #endregion

    #region Shagerd

    /// <summary>
    /// One entry per helper in ShagerdDatas. The ShagerdMax properties below scan every entry, so
    /// the array and its elements must be assigned before those properties are read.
    /// </summary>
    [System.Serializable]
    public class ShagerdData
    {
        [Tooltip("esme shagherd")]
        public string ShagerdName;

        [Tooltip("noe shagerd agar be bazi shagerd ezafe shvd bayad be in ezafe shavad")]
        public EShagerdType ShagerdType;

        /// <summary>
        /// Unity serializes enum fields as their integer values, which start at 0 in declaration
        /// order. Inserting a value before existing ones shifts what saved assets refer to.
        /// </summary>
        public enum EShagerdType
        {
            Shagerd1,
            Shagerd2,
            Shagerd3,
        }

        public Sprite ShagerdSprite;

        [Tooltip("hazineye estekhdam shagerd ke bayad avale bazi pardakht shavad. shager aval hamishe rayegan ast")]
        public int ShagerdHirePrice;

        [Tooltip("modati ke shagerd dar bazi kar rah miandazad")]
        public float ShagerdHelpTime = 30;

        [Tooltip("faseleye zamani ke shagerd sabr mikonad bad az tahvile yek jens ta jense badi ra tahvil dahad")]
        public float ShagerdHelpInterval = .5f;

        [Tooltip("az vaghti tasmim migire item ro be moshtari bede cheghad tool mikeshe khodesho be jens beresune")]
        public float TimeToItem = 1.5f;

        [Tooltip("faseleye zamani bad az estefade ta shagerd dobare ghabel estefade shavad")]
        public float ShagerdCooldown= 60;
    }

    public ShagerdData[] ShagerdDatas;

    #endregion

    #region Inventory
    [System.Serializable]
    public class ItemDesign
    {
        [Tooltip("gheyre gameplay. esme mahsul be engelisi baraye shenasayi sprite mahsul, dar inspcetor game design va dakhel scene")]
        public string Name;

        [Tooltip("noe mahsul dar surat ezafe shodan mahsul be bazi bayad be in ezafe shvd tu code")]
        public int ItemType;
       
        [System.Serializable]
        public class ItemUpgradeState
        {
            public int price;
            public float scoreMultiplyer;
            public float goldMultiplyer;
            public Sprite sprite;
        }

        /// <summary>
        /// Left null by the constructor and filled only through the Inspector or other code.
        /// Readers should therefore expect null on items built with new ItemDesign(int).
        /// </summary>
        public ItemUpgradeState[] upgrades;

        [Tooltip("Esme mahsul dar forushgah")]
        public string FarsiName;

        [Tooltip("tozihat mahsul dar forushgah")]
        public string FarsiAbout;

        /// <summary>
        /// Name becomes the number as text, so ItemDesign(4) gets Name "4". FarsiName is set to
        /// null, and FarsiAbout and upgrades keep their null defaults.
        /// </summary>
        public ItemDesign( int itemType)
        {
            ItemType = itemType;
            Name = itemType.ToString();
            FarsiName = null;
        }
    }

    /// <summary>
    /// Two separate catalogues, one per environment; ItemDesigns chooses which one callers see.
    /// </summary>
    public ItemDesign[] ItemDesignsBaghali;
    public ItemDesign[] ItemDesignsMiveForooshi;

    /// <summary>
    /// Picks the catalogue from MySceneManager.Instance on every read. MainMenu always gets
    /// Baghali, and MainScene gets Baghali or MiveForooshi depending on CurrentEnv. A caller that
    /// keeps the returned array still holds the old catalogue after the scene or environment
    /// changes.
    /// </summary>
    public ItemDesign[] ItemDesigns
    {
        get
        {
            switch (MySceneManager.Instance.ActiveSecne)
            {
                case MySceneManager.EScene.MainMenu:
                    return ItemDesignsBaghali;

                case MySceneManager.EScene.MainScene:

                    if (MySceneManager.Instance.CurrentEnv == Environments.Baghali)
                        return ItemDesignsBaghali;

                    if (MySceneManager.Instance.CurrentEnv == Environments.MiveForooshi)
                        return ItemDesignsMiveForooshi;

                    // Any other environment in MainScene also gets the Baghali list, as does any
                    // other scene below.
                    return ItemDesignsBaghali;

               
            }

            return ItemDesignsBaghali;
        }
    }
    #endregion

    #region Shop
    [System.Serializable]
    public class ShopBackGroundData
    {
        public string Name;
        public string FarsiName;
        public Sprite Back;
        public Sprite Counter;
        public int Price;
    }
    #endregion

    #region SalesMans

    [System.Serializable]
    public class SalesManData
    {
        [Tooltip("agar forushande jadid be bazi ezfe shvd be inja dar code ezafe shvd")]
        public ESalesManTypes SalesManType;

        public Sprite SalesManSprite;

        [Tooltip("baraye spawn dar scene")]
        public GameObject SaleManPrefab;

        public AudioClip[] HelloAudioClips;
        public AudioClip[] HappyGoodByeAudioClips;
        public AudioClip[] SadGoodByeAudioClips;
        public AudioClip[] GivinItemAudioClips;
        public AudioClip[] ShagerdAudioClips;
        public AudioClip[] GameOverAudioClips;
        public AudioClip[] GettingMoneyAudioClips;
        public AudioClip[] GivingChangeAudioClips;

        public enum EBuyCurrency
        {
            Coin,
            Tooman
        }

        public EBuyCurrency BuyCurrency;

        [Tooltip("esm dar forushgah")]
        public string FarsiName = "غلام";

        [Tooltip("tozihat dar forushgah")]
        [Multiline]
        public string FarsiAbout= "غلام یه پدر سوخته ایه دومی نداره";

        [Tooltip("moshtari ha chand darsad bishtar montazer mi istand dar moghabel in forushande")]
        public float CostomerExtraTimePercent = 10;

        [Tooltip("darsad ehtemal grftn sekke in forushande cheghadr bishtar az halat awdi ast")]
        public float GetGoldExtraPercent = 10;

        public int IAPPurchaseIndex = 6;

        [Tooltip("hazine kharid in forushande dar forushgah")]
        public int BuyPrice = 500;

        /// <summary>
        /// Sets only the type, and every other field keeps its initializer. Each salesman made by
        /// Init therefore starts with the same name text, 10 percent bonuses, BuyPrice 500,
        /// IAPPurchaseIndex 6, and null sprite, prefab and clip arrays.
        /// </summary>
        public SalesManData(ESalesManTypes salesManTypes)
        {
            SalesManType = salesManTypes;
        }
    }



    /// <summary>
    /// Init fills this with three entries in the order Gholam, Agha, Haji.
    /// </summary>
    public SalesManData[] SalesManDatas;

    #endregion


    #region Shop Gold Item
    [System.Serializable]
    public class GoldShopItem
    {
        

        [Tooltip("noe packe sekke dar surat ezafe shodan pake sekke jadid be in bayad dar code ezafe shvd")]
        public GoldPackType ShopItemID;

        public enum GoldPackType
        {
            GoldType_1,
            GoldType_2,
            GoldType_3,
            GoldType_4,
            GoldType_5,


        }

        [Tooltip("gheymat toomani packe sekke")]
        public int Price_T;

        [Tooltip("che tedad sekke dar in pack mojud ast")]
        public int GoldAmount;

        public Sprite GoldSprite;

        [Tooltip("tozihat baste dar forushgah")]
        public string GoldAbout;
    }

    /// <summary>
    /// Default packs, one per GoldPackType in order, each with a null sprite. Gold per unit of
    /// Price_T rises with pack size, from 50 per 5000 up to 650 per 50000.
    /// </summary>
    public GoldShopItem[] GoldShopItems = new GoldShopItem[]
    {
        new GoldShopItem
        {
            ShopItemID =GoldShopItem.GoldPackType.GoldType_1,
            Price_T = 5000,
            GoldAmount = 50,
            GoldSprite = null
        },
                new GoldShopItem
        {
            ShopItemID =GoldShopItem.GoldPackType.GoldType_2,
            Price_T = 10000,
            GoldAmount = 120,
            GoldSprite = null
        },
                new GoldShopItem
        {
            ShopItemID =GoldShopItem.GoldPackType.GoldType_3,
            Price_T = 12000,
            GoldAmount = 150,
            GoldSprite = null
        },
                new GoldShopItem
        {
            ShopItemID =GoldShopItem.GoldPackType.GoldType_4,
            Price_T = 25000,
            GoldAmount = 320,
            GoldSprite = null
        },
                new GoldShopItem
        {
            ShopItemID =GoldShopItem.GoldPackType.GoldType_5,
            Price_T = 50000,
            GoldAmount = 650,
            GoldSprite = null
        }
    };
    #endregion

    #region Sound
    public AudioClip[] GameMusicAudioClips;
    public AudioClip[] MainMenuMusicAudioClips;
    public AudioClip AbnabatSoundEffect;


    //Shagerd
    public AudioClip ShagerdReadyAudioClip;
    public AudioClip ShagerdUseAudioClip;

    //Items
    public AudioClip BuySoundEffectAudioClip;

    public AudioClip GameOverSoundAudioClip;

    public AudioClip CorrectItem;
    public AudioClip WrongItem;
    public AudioClip GameOverSound;
    #endregion

    #region desgin

    [Tooltip("toole zamani ke bazikon forsat darad pul khord konad be ghasde jam avari emtiaz")]
    public float ChangeMiniGameTimeLength;
    public bool HasChangeMiniGame;
    public AudioClip ChangeMiniGameEndAudioClip;
    #endregion






    #region Singleton

    /// <summary>
    /// Static, so every caller shares the one loaded asset.
    /// </summary>
    private static GameDesignData _instance;

    public static GameDesignData Instance
    {
        // Loads the asset on first access and keeps it. If Resources holds no asset named
        // GameDesignData, Load returns null, nothing is cached, and every later access tries the
        // load again.
        get { return _instance ?? (_instance = Resources.Load<GameDesignData>("GameDesignData")); }
    }

    /// <summary>
    /// Init replaces Waves and SalesManDatas outright, discarding any authored data. Each of the
    /// three salesman slots gets a fresh salesman of its type.
    /// </summary>
    public void Init()
    {
        // Init does not reset the cached maximum values below. If those were read before this
        // call, they still reflect the old SalesManDatas.
        Waves = new Wave[1];
        Waves[0] = new Wave();

        SalesManDatas = new SalesManData[3];
        SalesManDatas[0] = new SalesManData(ESalesManTypes.Gholam);
        SalesManDatas[1] = new SalesManData(ESalesManTypes.Agha);
        SalesManDatas[2] = new SalesManData(ESalesManTypes.Haji);
    }
    #endregion


    #region Useful Prop


    /// <summary>
    /// -1 means "not yet computed". The result stays in this private, unserialized field while the
    /// object is loaded, so later changes to ShagerdDatas do not update it.
    /// </summary>
    private float shagerdMaxHelpTime = -1;
    /// <summary>
    /// Largest ShagerdHelpTime across all helpers. For example, help times 30, 45 and 20 step from
    /// -1 to 30, then 45, then 45. With an empty array, or with every value at most -1, the result
    /// stays -1 and the scan runs again on each read.
    /// </summary>
    public float ShagerdMaxHelpTime
    {
        get
        {
            if (shagerdMaxHelpTime == -1)
            {
                for (int i = 0; i < ShagerdDatas.Length; i++)
                {
                    shagerdMaxHelpTime = Mathf.Max(shagerdMaxHelpTime, ShagerdDatas[i].ShagerdHelpTime);
                }
            }

            return shagerdMaxHelpTime;
        }
    }

    private float shagerdMaxTimeToItem = -1;
    /// <summary>
    /// Same scan-and-cache pattern over TimeToItem; if every helper keeps the default 1.5, the
    /// result is 1.5.
    /// </summary>
    public float ShagerdMaxTimeToItem
    {
        get
        {
            if (shagerdMaxTimeToItem == -1)
            {
                for (int i = 0; i < ShagerdDatas.Length; i++)
                {
                    shagerdMaxTimeToItem = Mathf.Max(shagerdMaxTimeToItem, ShagerdDatas[i].TimeToItem);
                }
            }

            return shagerdMaxTimeToItem;
        }
    }

    private float shagerdMaxInterval = -1;
    /// <summary>
    /// Same scan-and-cache pattern over ShagerdHelpInterval.
    /// </summary>
    public float ShagerdMaxInterval
    {
        get
        {
            if (shagerdMaxInterval == -1)
            {
                for (int i = 0; i < ShagerdDatas.Length; i++)
                {
                    shagerdMaxInterval = Mathf.Max(shagerdMaxInterval, ShagerdDatas[i].ShagerdHelpInterval);
                }
            }

            return shagerdMaxInterval;
        }
    }



    private float shagerdMaxCoolDown = -1;
    /// <summary>
    /// Same scan-and-cache pattern over ShagerdCooldown; helpers at 60, 90 and 45 give 90.
    /// </summary>
    public float ShagerdMaxCoolDown
    {
        get
        {
            if (shagerdMaxCoolDown == -1)
            {
                for (int i = 0; i < ShagerdDatas.Length; i++)
                {
                    shagerdMaxCoolDown = Mathf.Max(shagerdMaxCoolDown, ShagerdDatas[i].ShagerdCooldown);
                }
            }

            return shagerdMaxCoolDown;
        }
    }

    private int moreMoneyPercentMAX = -1;
    /// <summary>
    /// Largest GetGoldExtraPercent across salesmen, rounded to an int at each step. For example,
    /// values 10 and 14.6 step from -1 to 10, then 15. A null SalesManDatas array throws here.
    /// </summary>
    public int MoreMoneyPercentMAX
    {
        get
        {
            if (moreMoneyPercentMAX == -1)
            {
                // This covers every salesman slot. A null entry throws a NullReferenceException here.
                for (int i = 0; i < SalesManDatas.Length; i++)
                {
                    moreMoneyPercentMAX = Mathf.RoundToInt(Mathf.Max(moreMoneyPercentMAX, SalesManDatas[i].GetGoldExtraPercent));
                }
            }

            return moreMoneyPercentMAX;
        }
    }

    private int costomerExtraTimePercentMAX = -1;
    /// <summary>
    /// Same pattern over CostomerExtraTimePercent; the three salesmen from Init, all at 10, give
    /// 10.
    /// </summary>
    public int CostomerExtraTimePercentMAX
    {
        get
        {
            if (costomerExtraTimePercentMAX == -1)
            {
                for (int i = 0; i < SalesManDatas.Length; i++)
                {
                    costomerExtraTimePercentMAX = Mathf.RoundToInt(Mathf.Max(costomerExtraTimePercentMAX, SalesManDatas[i].CostomerExtraTimePercent));
                }
            }

            return costomerExtraTimePercentMAX;
        }
    }

    #endregion

    #region prefabs
    public DummyMove DummyMovePrefab;
    #endregion

    #region coins multiplyer in time
    public CoinsMultiplyerInTime[] coinsKInTime;
    #endregion

    #region progress
    /// <summary>
    /// Private fields, so Unity does not serialize them and they start at 0. Callers set them
    /// through WorldIndex and LevelIndex before reading CurrentLevel.
    /// </summary>
    int worldIndex;
    int levelIndex;

    public int LevelIndex
    {
        get { return levelIndex; }
        set { levelIndex = value; }
    }
    public int WorldIndex
    {
        get { return worldIndex; }
        set { worldIndex = value; }
    }

     public LevelInfo[] world1;
     public LevelInfo[] world2;
     public LevelInfo[] world3;
    /// <summary>
    /// Maps worldIndex 0, 1 and 2 to world1, world2 and world3, and any other value to world1.
    /// levelIndex is not checked, so an out-of-range value throws IndexOutOfRangeException, and a
    /// null array throws NullReferenceException.
    /// </summary>
    public LevelInfo CurrentLevel
    {
        get
        {
            switch (worldIndex)
            {
                case 0:
                    return world1[levelIndex];
                case 1:
                    return world2[levelIndex];
                case 2:
                    return world3[levelIndex];
                default:
                    return world1[levelIndex];
            }
        }
    }
    /// <summary>
    /// Returns true once levelIndex reaches the last slot or goes past it. With 100 levels, index
    /// 98 gives false and 99 gives true. Unknown world indexes use world1, as in CurrentLevel.
    /// </summary>
    public bool IsCurrentLevelLastLevelInWorld()
    {
        LevelInfo[] currentWorld=world1;

        switch (worldIndex)
        {
            case 0:
                currentWorld = world1;
                break;
            case 1:
                currentWorld = world2;
                break;
            case 2:
                currentWorld = world3;
                break;
        }

        if (levelIndex < currentWorld.Length-1)
            return false;
        return true;
    }

    /// <summary>
    /// Inspector context-menu command that overwrites all three level arrays, rolling new
    /// durations. Stars saved in PlayerPrefs remain, since they are keyed by world and level index.
    /// </summary>
    [ContextMenu("Generate All World")]
    void GenerateAllWorlds()
    {
        generateWorld1();
        generateWorld2();
        generateWorld3();
    }
    [ContextMenu("Generate World 1")]
    void generateWorld1()
    {
        // Each generated world has 100 levels.
        world1 = new LevelInfo[100];
        for (int i = 0; i < world1.Length; i++)
        {
            world1[i] = new LevelInfo();
            world1[i].worldIndex = 0;
            // Setting levelIndex to the array position keeps the Stars key in line with
            // CurrentLevel lookups.
            world1[i].levelIndex = i;
            // The int overload of Random.Range excludes its upper bound, so values 24 to 44 times
            // 5 give 120 to 220 in steps of 5.
            world1[i].duration = Random.Range(24, 45)*5;
            world1[i].starsPercent = new float[]{0,.4f,.8f};
        }
    }
    [ContextMenu("Generate World 2")]
    void generateWorld2()
    {
        // Same as generateWorld1 but with worldIndex 1, so these levels' stars use keys beginning
        // "l1-".
        world2 = new LevelInfo[100];
        for (int i = 0; i < world2.Length; i++)
        {
            world2[i] = new LevelInfo();
            world2[i].worldIndex = 1;
            world2[i].levelIndex = i;
            world2[i].duration = Random.Range(24, 45) * 5;
            world2[i].starsPercent = new float[] { 0, .4f, .8f };
        }
    }
    [ContextMenu("Generate World 3")]
    void generateWorld3()
    {
        // Same again with worldIndex 2, giving keys beginning "l2-".
        world3 = new LevelInfo[100];
        for (int i = 0; i < world3.Length; i++)
        {
            world3[i]= new LevelInfo();

            world3[i].worldIndex = 2;
            world3[i].levelIndex = i;
            world3[i].duration = Random.Range(24, 45) * 5;
            world3[i].starsPercent = new float[] { 0, .4f, .8f };
        }
    }
    #endregion



    /// <summary>
    /// Inspector command that writes 2 stars into PlayerPrefs for world1 levels 0 to 44. It
    /// requires world1 to hold at least 45 entries.
    /// </summary>
    [ContextMenu("cheat")]
    void cheat()
    {
        for (int i = 0; i < 45; i++)
        {
            world1[i].Stars = 2;
        }
    }


}
/// <summary>
/// A time window with a coin multiplier; GameDesignData.coinsKInTime holds a list of these.
/// </summary>
[System.Serializable]

public class CoinsMultiplyerInTime
{
    public float startTime;
    public float endTime;
    public float coinMultiplyer;
    /// <summary>
    /// Half-open test: with start 10 and end 20, t = 10 is inside and t = 20 is not. If startTime
    /// is not less than endTime, no t matches.
    /// </summary>
    public bool IsInTime(float t)
    {
        return t >= startTime && t < endTime;
    }
}
