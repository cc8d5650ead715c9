// The host's part of the game, as the Unity editor would hold it: the objects of each scene with their
// wired fields, the prefabs, the asset names and the scene data (the store's SKUs, the tutorial's dialogs).
// Art is blank placeholder sprites named for what they show.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Prefab roots, set once by Prefabs and read later by the scene builders: Levels takes
    /// levelSlot, Shop takes the three shop entries and GameScene takes candyParticle. dummyMove is
    /// only assigned here.
    /// </summary>
    private static GameObject dummyMove, candyParticle, levelSlot, upgradeEntry, sellerEntry, goldEntry;

    /// <summary>
    /// A run: the boot set kept across scenes, then the main menu.
    /// </summary>
    public static void Start()
    {
        // Each scene name maps to a builder that Player calls to make that scene's objects. The
        // two worlds share GameScene and differ only by the flag, which picks the shelf designs
        // and decides whether the tutorial is added. Their names are the Environments values'
        // ToString, "Baghali" and "MiveForooshi".
        Player.RegisterScene("MainMenu", MainMenu);
        Player.RegisterScene("Worlds", Worlds);
        Player.RegisterScene("Levels", Levels);
        Player.RegisterScene("Shop", Shop);
        Player.RegisterScene(Environments.Baghali.ToString(), () => GameScene(true));
        Player.RegisterScene(Environments.MiveForooshi.ToString(), () => GameScene(false));
        // The order matters. Prefabs runs first, because Levels, Shop and GameScene copy the
        // static prefab fields and would get null before it. Boot runs before the menu opens,
        // because it creates the MySceneManager that ToMainMenu is called on.
        Player.Build(Prefabs);
        Player.Build(Boot);
        MySceneManager.Instance.ToMainMenu();
    }

    /// <summary>
    /// This is the base of every helper below. It creates a named object under parent (a null
    /// parent puts it at the root), places it at (x, y) with z 0, and sets it active or inactive.
    /// </summary>
    private static GameObject Make(string name, Transform parent, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name, parent);
        go.transform.position = new Vector3(x, y);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Works like Make, then adds a T to the new object and returns the component. Callers reach
    /// the object through the component's transform or gameObject.
    /// </summary>
    private static T Make<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component, new()
    {
        return Make(name, parent, x, y).AddComponent<T>();
    }

    /// <summary>
    /// The text is assigned after the component exists, so for FarsiText it goes through the
    /// overridden setter and is shaped when stored.
    /// </summary>
    private static T Label<T>(string name, Transform parent, string text = "") where T : Text, new()
    {
        var label = Make<T>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// Builds an Image whose sprite comes from Art, so a null sprite name leaves the image without
    /// a sprite.
    /// </summary>
    private static Image Picture(string name, Transform parent, string sprite = null, float x = 0, float y = 0)
    {
        var image = Make<Image>(name, parent, x, y);
        image.sprite = Art(sprite);
        return image;
    }

    /// <summary>
    /// Builds a new Sprite that carries only the given name, and returns null for a null name.
    /// Every call makes a separate Sprite, even for a name already used.
    /// </summary>
    private static Sprite Art(string name)
    {
        return name == null ? null : new Sprite { name = name };
    }

    /// <summary>
    /// This overload wires a delegate that is bound at build time. Scene objects that are built
    /// once use it.
    /// </summary>
    private static Button Press(string name, Transform parent, UnityAction onClick, float x = 0, float y = 0)
    {
        var button = Make<Button>(name, parent, x, y);
        button.onClick.AddListener(onClick);
        return button;
    }

    // A button wired as the editor does it, so a copy of a prefab calls its own copy.
    private static Button Press(string name, Transform parent, Object target, string method, object argument = null)
    {
        var button = Make<Button>(name, parent);
        // The listener holds a target and a method name (plus an optional argument) instead of a
        // delegate. The prefab entries use it with a component on the same prefab as the target.
        button.onClick.AddListener(target, method, argument);
        return button;
    }

    private static void Prefabs()
    {
        // Player.Prefab registers the root under the name "DummyMove". Every DummyMove field
        // points inside this root: its own transform cast to RectTransform, and two child images.
        // The icon's rectTransform and gameObject are cached from ShagerdIcon.
        dummyMove = Player.Prefab("DummyMove", new GameObject("DummyMove"));
        var move = dummyMove.AddComponent<DummyMove>();
        move.rectTransform = (RectTransform)dummyMove.transform;
        move.Image = Make<Image>("Image", dummyMove.transform);
        move.ShagerdIcon = Make<Image>("ShagerdIcon", dummyMove.transform);
        move.shagerdIconRectTransform = move.ShagerdIcon.rectTransform;
        move.ShagerdIconGameObject = move.ShagerdIcon.gameObject;

        // An empty root that GameScene hands to CandyButton as its particle prefab.
        candyParticle = Player.Prefab("CandyParticle", new GameObject("CandyParticle"));

        // The level slot prefab gets the same wiring as the slot placed directly in the Levels
        // scene, because Slot builds both.
        levelSlot = Player.Prefab("Slot", new GameObject("Slot"));
        Slot(levelSlot);

        upgradeEntry = Player.Prefab("Upgrade", new GameObject("Upgrade"));
        // Entry adds the shared name, about and price labels, plus a buy button wired by name to
        // "Buy". The three level colours are RGB floats in the 0–1 range with the default alpha of
        // 1.
        var upgrade = upgradeEntry.AddComponent<GameShopItemUpgrade>();
        Entry(upgrade, "Buy");
        upgrade.Level1Color = new Color(0.8f, 0.5f, 0.2f);
        upgrade.Level2Color = new Color(0.75f, 0.75f, 0.75f);
        upgrade.Level3Color = new Color(1, 0.85f, 0);
        upgrade.FromFrameImage = Picture("FromFrame", upgradeEntry.transform);
        upgrade.FromImage = Picture("From", upgradeEntry.transform);
        upgrade.FromStars1 = Make("FromStars1", upgradeEntry.transform);
        upgrade.FromStars2 = Make("FromStars2", upgradeEntry.transform);
        upgrade.FromStars3 = Make("FromStars3", upgradeEntry.transform);
        // The Image is added to the CanvasGroup's own object, not to a child, so ToFrame and
        // ToFrameImage share one GameObject.
        upgrade.ToFrame = Make<CanvasGroup>("ToFrame", upgradeEntry.transform);
        upgrade.ToFrameImage = upgrade.ToFrame.gameObject.AddComponent<Image>();
        upgrade.ToImage = Picture("To", upgradeEntry.transform);
        upgrade.ToStars1 = Make("ToStars1", upgradeEntry.transform);
        upgrade.ToStars2 = Make("ToStars2", upgradeEntry.transform);
        upgrade.ToStars3 = Make("ToStars3", upgradeEntry.transform);
        // The field takes the label's GameObject rather than the Text, so other code can toggle it
        // with SetActive.
        upgrade.MaximumUpgradeText = Label<FarsiText>("Maximum", upgradeEntry.transform, "حداکثر").gameObject;

        sellerEntry = Player.Prefab("Seller", new GameObject("Seller"));
        var seller = sellerEntry.AddComponent<SellerShopItem>();
        // The seller buys through "BuySaleMan", and its Select button is wired by name to
        // SelectSalesMan on the same component.
        Entry(seller, "BuySaleMan");
        seller.SellerImage = Picture("Face", sellerEntry.transform);
        seller.SalesmenshipFill = Picture("Salesmanship", sellerEntry.transform);
        seller.StingynessFill = Picture("Stinginess", sellerEntry.transform);
        seller.SelectButton = Press("Select", sellerEntry.transform, seller, "SelectSalesMan");
        seller.SelectedGameObject = Label<FarsiText>("Selected", sellerEntry.transform, "انتخاب شده").gameObject;
        seller.ChooseText = Label<FarsiText>("Choose", sellerEntry.transform, "انتخاب").gameObject;
        // The coin is the only picture in this entry given a sprite name. The face and both fills
        // are left with a null sprite.
        seller.CoinImageGameObject = Picture("Coin", sellerEntry.transform, "Coin").gameObject;
        seller.ToomanPriceText = Label<FarsiText>("TomanPrice", sellerEntry.transform);

        // The gold pack buys through "BuyGold" and has one item image besides the shared Entry
        // fields.
        goldEntry = Player.Prefab("GoldPack", new GameObject("GoldPack"));
        var gold = goldEntry.AddComponent<GoldShopItemUI>();
        Entry(gold, "BuyGold");
        gold.ItemImage = Picture("Image", goldEntry.transform);
    }

    /// <summary>
    /// Shared by the three shop prefabs. The labels and the buy button go under the entry's own
    /// object, and the button calls the method named buy on the entry itself.
    /// </summary>
    private static void Entry(GameShopItem entry, string buy)
    {
        entry.NameText = Label<FarsiText>("Name", entry.transform);
        entry.AboutText = Label<FarsiText>("About", entry.transform);
        entry.PriceText = Label<FarsiText>("Price", entry.transform);
        entry.BuyButton = Press("Buy", entry.transform, entry, buy);
    }

    /// <summary>
    /// The LevelInfoSlot, its Button and its back Image all sit on go itself, not on a child. The
    /// click is wired by name to Button_Click on the slot. The five state sprites are new Sprite
    /// objects on each call, so the prefab slot and the scene slot never share them.
    /// </summary>
    private static LevelInfoSlot Slot(GameObject go)
    {
        var slot = go.AddComponent<LevelInfoSlot>();
        go.AddComponent<Button>().onClick.AddListener(slot, "Button_Click");
        slot.backImage = go.AddComponent<Image>();
        slot.levelNumberText = Label<Text>("Number", go.transform);
        // Three star images in order, so starsImage[0] is the first star and starsImage[2] the
        // third.
        slot.starsImage = new[] { Make<Image>("Star1", go.transform), Make<Image>("Star2", go.transform), Make<Image>("Star3", go.transform) };
        slot.fullStar = Art("FullStar");
        slot.emptyStar = Art("EmptyStar");
        slot.passed = Art("Passed");
        slot.current = Art("Current");
        slot.locked = Art("Locked");
        return slot;
    }

    /// <summary>
    /// Every object here has a null parent and so sits at the root. AudioManager keeps itself
    /// across scenes through DontDestroyOnLoad in its Awake.
    /// </summary>
    private static void Boot()
    {
        Make<AndroidBridge>("AndroidBridge", null);
        var store = Make<InAppPurchases>("InAppPurchases", null);
        // Six store items. Indices 0–4 are consumables whose id uses i + 1, so i = 0 gives
        // "coins1" and i = 4 gives "coins5". Index 5 is the non-consumable "salesman3". The array
        // length must cover the loop's five slots plus that last one.
        store.Items = new StoreItems[6];
        for (int i = 0; i < 5; i++)
            store.Items[i] = new StoreItems { id = "coins" + (i + 1), isConsumable = true };
        store.Items[5] = new StoreItems { id = "salesman3", isConsumable = false };
        Make<MySceneManager>("MySceneManager", null);
        var loader = Make<Loader>("Loader", null);
        // The curtain animator is a child of the loader. The loading sign's GameObject is kept in
        // the field and starts hidden.
        loader.Curtain = Make<Animator>("Curtain", loader.transform);
        loader.LoadingSign = Label<FarsiText>("Loading", loader.transform, "در حال بارگذاری").gameObject;
        loader.LoadingSign.SetActive(false);
        var audio = Make<AudioManager>("AudioManager", null);
        // Both sources sit on the manager's own object. PlaySound fires one-shots on SoundSource,
        // and PlayMusicClip replaces MusicSource's clip.
        audio.SoundSource = audio.gameObject.AddComponent<AudioSource>();
        audio.MusicSource = audio.gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Builds a coin counter with an add-coins button that calls GoToAddGoldPage on this same
    /// counter. The scene value is InGame for the menu and game and Shop for the shop.
    /// </summary>
    private static void Coins(Transform parent, AddGoldUI.EScene scene)
    {
        var coins = Make<AddGoldUI>("Coins", parent);
        coins.CurrScene = scene;
        coins.GoldCoinSprite = Art("Coin");
        coins.GoldAmount = Label<Text>("GoldAmount", coins.transform);
        Press("AddCoins", coins.transform, coins.GoToAddGoldPage);
    }

    private static void Popup(Transform parent, AddGoldUI.EScene scene)
    {
        // The Animator sits on the popup's own object, and BlockingBack starts inactive. Each of
        // Ok, Yes and No gets its text as a child Label named "Label".
        var popup = Make<BasePopup>("Popup", parent);
        popup.gameObject.AddComponent<Animator>();
        popup.PopUpOFScene = scene;
        popup.BlockingBack = Make("BlockingBack", popup.transform, active: false);
        popup.TitleText = Label<FarsiText>("Title", popup.transform);
        popup.Text = Label<FarsiText>("Text", popup.transform);
        popup.OkButton = Press("Ok", popup.transform, popup.Ok);
        popup.OkButtonText = Label<Text>("Label", popup.OkButton.transform);
        popup.YesButton = Press("Yes", popup.transform, popup.Yes);
        popup.YesButtonText = Label<Text>("Label", popup.YesButton.transform);
        popup.NoButton = Press("No", popup.transform, popup.No);
        popup.NoButtonText = Label<Text>("Label", popup.NoButton.transform);
        popup.CloseButton = Press("Close", popup.transform, popup.Close);
    }

    private static void MainMenu()
    {
        var menu = Make("MainMenu", null);
        Coins(menu.transform, AddGoldUI.EScene.InGame);
        // The lambdas read MySceneManager.Instance when the button is clicked, not when the menu
        // is built.
        Press("Play", menu.transform, () => MySceneManager.Instance.OpenWorldsPage());
        Press("Shop", menu.transform, () => MySceneManager.Instance.OpenShopPage(ShopPage.TabType.ItemsTab));
        Popup(menu.transform, AddGoldUI.EScene.InGame);
    }

    private static void Worlds()
    {
        var controller = Make<WorldSelectController>("Worlds", null);
        var root = controller.transform;
        controller.worldSelector = Make<WorldSelector>("World", root);
        controller.worldSelector.animator = controller.worldSelector.gameObject.AddComponent<Animator>();
        // The animator's "goleft" and "goright" events both map to the one handler name
        // "ChangeContent".
        controller.worldSelector.animator.events["goleft"] = "ChangeContent";
        controller.worldSelector.animator.events["goright"] = "ChangeContent";
        controller.worldSelector.image = Picture("Image", controller.worldSelector.transform);
        controller.worldSelector.titleText = Label<FarsiText>("Title", controller.worldSelector.transform);
        // Three world sprites, indexed 0 to 2, while Environments declares two values.
        controller.worldSelector.worlds = new[] { Art("World1"), Art("World2"), Art("World3") };
        controller.prevButton = Press("Prev", root, controller.PrevButton_Click);
        controller.nextButton = Press("Next", root, controller.NextButton_Click);
        Press("Start", root, controller.StartButton_Click);
        Press("Back", root, controller.BakcButton_Click);
        // The not-yet-open message starts hidden; its Close button calls CloseMessage on the
        // controller.
        controller.message = Make("Message", root, active: false);
        Label<FarsiText>("Text", controller.message.transform, "این دنیا هنوز باز نشده است");
        Press("Close", controller.message.transform, controller.CloseMessage);
    }

    private static void Levels()
    {
        var controller = Make<LevelSelectController>("Levels", null);
        // The Content transform is cast to RectTransform for the controller's field. The in-scene
        // slot is built under it, and the prefab is assigned beside it.
        controller.contentTransform = (RectTransform)Make("Content", controller.transform).transform;
        controller.slot = Slot(Make("Slot", controller.contentTransform));
        controller.levelSlotPrefab = levelSlot;
        controller.message = Make("Message", controller.transform, active: false);
        Label<FarsiText>("Text", controller.message.transform, "این مرحله هنوز قفل است");
        Press("Close", controller.message.transform, controller.CloseMessage);
        Press("Back", controller.transform, controller.BakcButton_Click);
    }

    private static void Shop()
    {
        var shop = Make<ShopPage>("Shop", null);
        Coins(shop.transform, AddGoldUI.EScene.Shop);
        // Each tab button passes true to its tab method. Each panel's own transform doubles as the
        // content parent for its entries.
        Press("ItemsTab", shop.transform, () => shop.ItemsTab(true));
        Press("SalesManTab", shop.transform, () => shop.SalesManTab(true));
        Press("GoldTab", shop.transform, () => shop.GoldTab(true));
        shop.ItemsPanel = Make("ItemsPanel", shop.transform);
        shop.SalesManPanel = Make("SalesManPanel", shop.transform);
        shop.GoldPanel = Make("GoldPanel", shop.transform);
        shop.ItemsContent = shop.ItemsPanel.transform;
        shop.SalesManContent = shop.SalesManPanel.transform;
        shop.GoldContent = shop.GoldPanel.transform;
        // GetComponent on the prefab roots returns the components Prefabs added. If Shop were
        // built before Prefabs, these roots would be null and the call would throw.
        shop.ItemUpgradePrefab = upgradeEntry.GetComponent<GameShopItemUpgrade>();
        shop.SellerPrefab = sellerEntry.GetComponent<SellerShopItem>();
        shop.GoldPrefab = goldEntry.GetComponent<GoldShopItemUI>();
        Press("Back", shop.transform, shop.BackButton_Click);
        Popup(shop.transform, AddGoldUI.EScene.Shop);
    }

    private static void GameScene(bool baghali)
    {
        var root = Make("Game", null).transform;
        var camera = Make<Camera>("Main Camera", root);
        camera.gameObject.AddComponent<PinchZoom>();
        var manager = Make<GameManager>("GameManager", root);

        var shelf = Make<SceneInterface>("Shelf", root);
        // The flag picks the shelf's design list, so the two worlds differ in the items on the
        // shelf.
        var designs = baghali ? GameDesignData.Instance.ItemDesignsBaghali : GameDesignData.Instance.ItemDesignsMiveForooshi;
        shelf.ShopItems = new ShopItem[designs.Length];
        for (int i = 0; i < designs.Length; i++)
        {
            // A grid five items wide: columns 200 apart from x 140, rows 150 apart going down from
            // y 1800. For i = 7, column 7 % 5 = 2 gives x = 140 + 400 = 540, and row 7 / 5 = 1
            // (integer division) gives y = 1800 − 150 = 1650.
            var item = Make<ShopItem>(designs[i].Name, shelf.transform, 140 + i % 5 * 200, 1800 - i / 5 * 150);
            item.ItemType = designs[i].ItemType;
            item.ItemSpriteRenderers = new[] { item.gameObject.AddComponent<SpriteRenderer>() };
            // Each shelf item gets one SpriteRenderer in its array and a Collider2D that starts
            // disabled.
            item.gameObject.AddComponent<Collider2D>().enabled = false;
            shelf.ShopItems[i] = item;
        }

        // Three customers at x 250, 540 and 830. Costumer makes each one inactive, which is how
        // FreeCostumer counts a slot as free.
        manager.Costumer1 = Costumer("Costumer1", root, 250);
        manager.Costumer2 = Costumer("Costumer2", root, 540);
        manager.Costumer3 = Costumer("Costumer3", root, 830);

        var candy = Make<CandyButton>("CandyButton", root, 950, 150);
        candy.CandyFill = Picture("CandyFill", candy.transform, "Candy", 950, 150);
        // The candy press shares its position with CandyFill. The three candy spots sit at y 300
        // above each customer's x, in the same order as Costumer1 to Costumer3.
        Press("Candy", candy.transform, candy.ShokolatButton, 950, 150);
        candy.Costomer1CandySpot = Make("CandySpot1", candy.transform, 250, 300).transform;
        candy.Costomer2CandySpot = Make("CandySpot2", candy.transform, 540, 300).transform;
        candy.Costomer3CandySpot = Make("CandySpot3", candy.transform, 830, 300).transform;
        candy.CandyParticleParrent = Make("Particles", root).transform;
        candy.CandyParticlePrefab = candyParticle;

        var head = Make<ShagerdHeadScript>("ShagerdHead", root, 130, 150);
        head.gameObject.AddComponent<Animator>();
        head.ShagerdHeadImage = Picture("Head", head.transform);
        head.SearchonQuestionMArk = Make("QuestionMark", head.transform, active: false);
        // The apprentice head and its button both sit at (130, 150). The fill starts empty, and
        // GameManager.Update drives it during Play.
        var shagerd = Press("Shagerd", root, manager.ShagerdButton, 130, 150);
        manager.ShagerdHeadImageOnButton = Picture("ShagerdHeadOnButton", shagerd.transform, null, 130, 150);
        manager.ShagerdFill = Picture("ShagerdFill", shagerd.transform, null, 130, 150);
        manager.ShagerdFill.fillAmount = 0;

        var choose = Make<ChoosShagerdPopUp>("ShagerdPopup", root);
        choose.gameObject.AddComponent<Animator>();
        var names = new FarsiText[3];
        var costs = new FarsiText[3];
        var faces = new Image[3];
        // The loop variable is copied into index on every pass, so each lambda keeps its own value
        // of 0, 1 or 2. Capturing i directly would give all three buttons the final value 3.
        for (int i = 0; i < 3; i++)
        {
            int index = i;
            var button = Press("Shagerd" + (i + 1), choose.transform, () => choose.ChooseShagerd(index));
            names[i] = Label<FarsiText>("Name", button.transform);
            costs[i] = Label<FarsiText>("Cost", button.transform);
            faces[i] = Picture("Face", button.transform);
        }
        // The arrays are unpacked into the popup's numbered fields, with index 0 going to the
        // first apprentice.
        choose.Shager1Name = names[0]; choose.Shager2Name = names[1]; choose.Shager3Name = names[2];
        choose.Shager1Cost = costs[0]; choose.Shager2Cost = costs[1]; choose.Shager3Cost = costs[2];
        choose.Shagerd1Image = faces[0]; choose.Shagerd2Image = faces[1]; choose.Shagerd3Image = faces[2];
        manager.ShagerdPopUp = choose;

        manager.ScoreText = Label<Text>("Score", root);
        manager.LivesText = Label<Text>("Lives", root);
        manager.NoTapIndicator = Picture("NoTap", root, "NoTap").gameObject;
        manager.DummyObjectParrenTransform = Make("Flights", root).transform;
        // GameManager.CostumerLeft reaches this object through BrokenHeartAnim.Instance.
        Make<BrokenHeartAnim>("BrokenHeart", root).gameObject.AddComponent<Animator>();
        Coins(root, AddGoldUI.EScene.InGame);
        Popup(root, AddGoldUI.EScene.InGame);

        var instructions = Make<ShowInstructions>("Instructions", root);
        instructions.gameObject.AddComponent<Animator>();
        instructions.Text = Label<FarsiText>("Text", instructions.transform);
        // Only the Baghali scene gets a Tutorial. In the other world Tutorial.Instance stays null,
        // so GameManager.Start always takes the normal start there.
        if (baghali)
            Tutorial(root);
    }

    private static Costumer Costumer(string name, Transform parent, float x)
    {
        // The customer object starts inactive at y 450. Its face is at the same point, the timer
        // bar at y 550 and the item at y 600, all at the customer's x.
        var costumer = Make(name, parent, x, 450, false).AddComponent<Costumer>();
        costumer.gameObject.AddComponent<Animator>();
        costumer.FaceImage = Picture("Face", costumer.transform, null, x, 450);
        costumer.ItemImage = Picture("Item", costumer.transform, null, x, 600);
        costumer.TimerBarImage = Picture("TimerBar", costumer.transform, "TimerBar", x, 550);
        return costumer;
    }

    private static void Tutorial(Transform parent)
    {
        var tutorial = Make<Tutorial>("Tutorial", parent);
        // Both tutorial buttons call Clicked and start hidden, as do the block and the finger. The
        // two marker points share x 250, with start at y 600 and end at y 500.
        tutorial.InteractButton = Press("Interact", tutorial.transform, tutorial.Clicked);
        tutorial.InteractButton.gameObject.SetActive(false);
        tutorial.FullScreenButton = Press("FullScreen", tutorial.transform, tutorial.Clicked);
        tutorial.FullScreenButton.gameObject.SetActive(false);
        tutorial.AllScreenBlockGameObject = Make("Block", tutorial.transform, active: false);
        tutorial.PointingFinger = Picture("Finger", tutorial.transform, "Finger").gameObject;
        tutorial.PointingFinger.SetActive(false);
        tutorial.PointerTransform = tutorial.PointingFinger.transform;
        tutorial.start = (RectTransform)Make("FingerStart", tutorial.transform, 250, 600).transform;
        tutorial.end = (RectTransform)Make("FingerEnd", tutorial.transform, 250, 500).transform;
        // Nine dialog lines in array order.
        tutorial.dialogs = new[]
        {
            "سلام! به بقالی خوش آمدی.",
            "مشتری‌ها می‌آیند و هر کدام جنسی می‌خواهند.",
            "این نوار نشان می‌دهد مشتری چقدر صبر می‌کند.",
            "روی جنسی که مشتری می‌خواهد بزن تا به دستش برسد.",
            "اگر نوار تمام شود، مشتری ناراحت می‌رود و یک جان از دست می‌دهی.",
            "وقتی مشتری کم‌حوصله شد، آبنبات کمک می‌کند.",
            "آبنبات صبر مشتری‌ها را دوباره پر می‌کند. رویش بزن.",
            "شاگرد هم کمکت می‌کند. وقتی پر شد، رویش بزن.",
            "آفرین! حالا خودت مغازه را بچرخان.",
        };
    }
}
