/*
 * Builds the main-menu scene and its prefabs in code. MainMenu lays out the canvas, header row,
 * cameras, audio and store objects. On a first build, its first WindowPrefab call finds no
 * "window_main" and runs MenuParts.BuildPrefabs, which makes the shop and info panel, then the
 * section windows that take them, and window_main last. The mixers and their groups are
 * process-wide state that Mixers creates once and that must exist before MusicGroup or
 * EffectsGroup is read. Parts are joined by passing built objects as named values to Add and Set,
 * so the window builders return the RectTransform their caller hands on.
 */
using ArenaSelectionMenu;
using BattleGenerator;
using DZ_RPG_Engine;
using GladiatorMainMenu;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using static Kit;
using static MenuParts;

/// <summary>
/// Scene 0 (the main menu) and its prefabs: the six windows, the shop with its panels, the info
/// panel and the character point's view.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// The two mixers the settings and AudioSetterOnStart write to (built once per process).
    /// </summary>
    public static AudioMixer MusicMixer, EffectsMixer;

    /// <summary>
    /// Scene 0: the canvas with the window manager, its container "mainWindow", title, back and
    /// settings, the gold and glory counters, the messages; the menu camera, audio and store.
    /// </summary>
    static void MainMenu()
    {
        // Must run before the Audio object below reads MusicGroup and EffectsGroup; on a later
        // build it returns at once and the same mixers are reused.
        Mixers();
        GameObject canvas = Ui("Canvas", null, 0, 0, 1280, 720);
        canvas.AddComponent<Canvas>();
        // Being 80 shorter than the 720 canvas and 40 lower, the container spans y -360 to 280,
        // leaving the band up to 360 for the header row at y 330.
        GameObject container = Ui("mainWindow", canvas.transform, 0, -40, 1280, 640);
        Text title = Label("Title", canvas.transform, "", 0, 330);
        GameObject back = ArtButton("Back", canvas.transform, "btn_back", -580, 330);
        GameObject settings = ArtButton("Settings", canvas.transform, "btn_settings", 580, 330);
        // On a first build this WindowPrefab call runs BuildPrefabs, and the Shop lookup at the
        // end of this method depends on that.
        Add<ShowMenuWindowBtn>(settings, "_windowPrefub", WindowPrefab("window_settings"));
        Add<GladiatorMainMenu.MainMenuManager>(canvas, "_defaultWindow", WindowPrefab("window_main"), "_containerForWindow", container.transform,
            "_backButton", back, "_settingButton", settings, "_titleText", title);

        GameObject gold = Label("Gold", canvas.transform, "0", -300, 330).gameObject;
        gold.AddComponent<CurrentGoldShower>();
        gold.AddComponent<AddGoldForSomeClicks>();
        GameObject glory = Label("Glory", canvas.transform, "0", 300, 330).gameObject;
        glory.AddComponent<CurrentGloryShower>();
        glory.AddComponent<AddProgressForSomeClicks>();

        Messages(canvas.transform);

        // Camera starts at CameraStart's point, (0, 1.6, -8); CameraStats is 1.2 to the right, 5
        // nearer and turned -15 degrees about y.
        GameObject start = Obj("CameraStart", null, 0, 1.6f, -8);
        GameObject stats = Obj("CameraStats", null, 1.2f, 1.4f, -3);
        stats.transform.localRotation = Quaternion.Euler(0, -15, 0);
        GameObject camera = Obj("Camera", null, 0, 1.6f, -8);
        Add<ArmoryMenuCameraController>(camera, "_startViewPoint", start.transform, "_statsViewPoint", stats.transform);
        Add<AudioSetterOnStart>(Obj("Audio"), "_musicMixer", MusicGroup, "_effectMixer", EffectsGroup);
        GameObject purchasing = Obj("Purchasing");
        purchasing.AddComponent<StoreListner>();
        // The checker lives beside the store, not in the shop: for a purchase the store completes
        // while the shop is closed, it opens the shop (its window) and completes it there.
        GameObject shop;
        // The result is not checked: the shop exists only because the WindowPrefab calls above
        // built the prefabs, so if this line is moved ahead of them, shop stays null and the next
        // line throws.
        HasPrefab("Shop", out shop);
        Add<InAppsGoldChecker>(purchasing, "_prefub", shop.transform);
    }

    /// <summary>
    /// A window prefab by name (window_main, window_tournament, window_deathmatch, window_armory,
    /// window_character, window_settings); the menu's prefabs are built on the first call.
    /// </summary>
    public static RectTransform WindowPrefab(string name)
    {
        GameObject window;
        // window_main is made last in BuildPrefabs, so finding it means every menu prefab exists;
        // otherwise all are built now, and a name with no prefab then gives null.
        if (!HasPrefab("window_main", out window)) BuildPrefabs();
        return HasPrefab(name, out window) ? (RectTransform)window.transform : null;
    }
}

/// <summary>
/// The menu's repeated shapes (file-local, so they meet no other part of Scenes).
/// </summary>
file static class MenuParts
{
    public static AudioMixerGroup MusicGroup, EffectsGroup;

    public static void Mixers()
    {
        // ReferenceEquals skips UnityEngine.Object's overloaded ==, so only a never-assigned field
        // counts as missing; all four values are set together, so MusicMixer stands for them.
        if (!ReferenceEquals(Scenes.MusicMixer, null)) return;
        Scenes.MusicMixer = new AudioMixer { name = "MusicMixer" };
        Scenes.EffectsMixer = new AudioMixer { name = "EffectsMixer" };
        MusicGroup = new AudioMixerGroup { name = "Music", audioMixer = Scenes.MusicMixer };
        EffectsGroup = new AudioMixerGroup { name = "Effects", audioMixer = Scenes.EffectsMixer };
    }

    public static void BuildPrefabs()
    {
        // Called here as well so that WindowPrefab works without MainMenu having run.
        Mixers();
        // The shop and info panel come first because Armory, Character, Settings and the main
        // window's Shop opener take them.
        GameObject shop = Shop();
        GameObject info = Prefab("InfoPanel");
        info.AddComponent<InfoPanelBase>();
        Label("InfoText", info.transform, "Win battles in the arena for gold and glory; spend them on arms and strength.");
        GameObject view = Prefab("CharacterView");
        Picture("Gladiator", view.transform, "gladiator");

        RectTransform tournament = Tournament();
        RectTransform deathmatch = Deathmatch();
        RectTransform armory = Armory(shop);
        RectTransform character = Character(shop);
        Settings(info);

        GameObject main = Window("window_main");
        string[] names = { "Tournament", "Deathmatch", "Armory", "Character" };
        RectTransform[] windows = { tournament, deathmatch, armory, character };
        // Button i sits at x -300, y 200 - 100i (Tournament at 200 down to Character at -100, with
        // the Shop opener next at -200), with art "btn_" plus the lower-cased name, e.g.
        // "btn_armory".
        for (int i = 0; i < names.Length; i++)
        {
            Add<ShowMenuWindowBtn>(ArtButton(names[i], main.transform, "btn_" + names[i].ToLowerInvariant(), -300, 200 - i * 100), "_windowPrefub", windows[i]);
        }
        Opener("Shop", main.transform, shop, -300, -200);
        Add<LoadRectPrefubAtPoint>(Ui("CharacterPoint", main.transform, 250, 0, 300, 500), "_prefub", view.transform);
    }

    public static RectTransform Tournament()
    {
        GameObject w = Window("window_tournament");
        w.AddComponent<TournamentAfterStoryIndexRandomizer>();
        Label("BattleName", w.transform, "", 0, 250).gameObject.AddComponent<TournamentShowName>();
        Label("BattleStory", w.transform, "", 0, 180).gameObject.AddComponent<TournamentShowText>();
        Picture("BattleIcon", w.transform, null, -350, 180).gameObject.AddComponent<TournamentShowIcon>();
        Label("BattleGold", w.transform, "", 0, 100).gameObject.AddComponent<TournamentShowGold>();
        Add<TournamentShowCmdCount>(Label("PlayerSide", w.transform, "", -100, 40).gameObject, "_cmd", 1);
        Add<TournamentShowCmdCount>(Label("EnemySide", w.transform, "", 100, 40).gameObject, "_cmd", 2);
        Text done = Label("LeagueDone", w.transform, "", -100, -60);
        Text size = Label("LeagueSize", w.transform, "", 100, -60);
        Add<TournamentLigaProgressShower>(Picture("LeagueProgress", w.transform, "league_bar", 0, -100).gameObject, "_text", done, "_text1", size);
        Sprite[] leagues = { Sprite("league_1"), Sprite("league_2"), Sprite("league_3") };
        Color[] colors = { new Color(1, 1, 1), new Color(1, 0.3f, 0.3f), new Color(0.3f, 1, 0.3f), new Color(0.3f, 0.5f, 1), new Color(1, 0.8f, 0.2f) };
        // Both icons share the three league sprites and five colours; offset 0 makes LeagueIcon at
        // x -250, and offset 1 makes NextLeagueIcon at x 250.
        for (int offset = 0; offset < 2; offset++)
        {
            Add<TournamentLigaShowIcon>(Picture(offset == 0 ? "LeagueIcon" : "NextLeagueIcon", w.transform, null, offset == 0 ? -250 : 250, -100).gameObject,
                "_icons", leagues, "_colors", colors, "_offset", offset);
        }
        ArtButton("Fight", w.transform, "btn_fight", 0, -220).AddComponent<TournamentBtnFight>();
        return (RectTransform)w.transform;
    }

    /// <summary>
    /// Three deathmatches: a higher bet, more and better armed fighters, more gold.
    /// </summary>
    public static RectTransform Deathmatch()
    {
        GameObject w = Window("window_deathmatch");
        // Row i feeds deathmatch i: 2, 3 and 4 fighters with every stat at 9, 12 and 16;
        // two-handed weapons appear only in the last row, and an omitted shield or armor stays at
        // Fighter's default -1.
        TournamentAsset.FighterParameters[][] fighters =
        {
            new[] { Fighter(1, 9, 3, WeaponType.OneHanded), Fighter(2, 9, 3, WeaponType.OneHanded) },
            new[] { Fighter(4, 12, 5, WeaponType.OneHanded, 1), Fighter(5, 12, 7, WeaponType.OneHanded, -1, 1), Fighter(6, 12, 5, WeaponType.OneHanded) },
            new[] { Fighter(7, 16, 9, WeaponType.OneHanded, 2, 2), Fighter(8, 16, 1, WeaponType.TwoHanded, -1, 2),
                Fighter(9, 16, 7, WeaponType.OneHanded, 2, 1), Fighter(10, 16, 2, WeaponType.TwoHanded, -1, 1) }
        };
        // These arrays share the fighters' index; e.g. i = 1 gives Medium at x 0 with art
        // btn_medium, bet 150, 50 per kill, 300 for a win and _difficulty 2, since _difficulty is
        // i + 1 (1 to 3).
        string[] names = { "Low", "Medium", "High" };
        int[] bets = { 50, 150, 400 };
        int[] perKill = { 20, 50, 120 };
        int[] win = { 100, 300, 800 };
        for (int i = 0; i < 3; i++)
        {
            GameObject b = ArtButton(names[i], w.transform, "btn_" + names[i].ToLowerInvariant(), -300 + i * 300, 0);
            Label(names[i] + "Bet", b.transform, bets[i].ToString(), 0, -60);
            Add<DeathMatchStartBtn>(b, "_difficulty", i + 1, "_bet", bets[i], "_fighters", fighters[i], "_goldPerKill", perKill[i], "_goldForWin", win[i]);
        }
        return (RectTransform)w.transform;
    }

    /// <summary>
    /// The tabs, the card panel with its counters, arrows and filters, and the item card.
    /// </summary>
    public static RectTransform Armory(GameObject shop)
    {
        GameObject w = Window("window_armory");
        ArmoryManager armory = w.AddComponent<ArmoryManager>();
        ItemCardPanelManager panel = w.AddComponent<ItemCardPanelManager>();
        string[] tabs = { "OneHand", "TwoHand", "Shield", "Armor" };
        Text[] counters = new Text[4];
        // Tab and counter i share x -450 + 300i (-450 to 450); the tab is tied to "On" plus its
        // name on ArmoryManager, e.g. OnShield, and counter i reaches the panel by the same index.
        for (int i = 0; i < 4; i++)
        {
            ArtButton(tabs[i] + "Tab", w.transform, "tab_" + tabs[i].ToLowerInvariant(), -450 + i * 300, 260, armory, "On" + tabs[i]);
            counters[i] = Label(tabs[i] + "Count", w.transform, "", -450 + i * 300, 220);
        }
        // Both arrows call ChangeCard; only the argument differs, true for Previous and false for
        // Next.
        GameObject previous = ArtButton("Previous", w.transform, "btn_previous", -300, 0, panel, "ChangeCard", true);
        GameObject next = ArtButton("Next", w.transform, "btn_next", 300, 0, panel, "ChangeCard", false);
        string[] filters = { "All", "Store", "Equip" };
        // Filters stack at x -450, y 120, 60 and 0, tied to OnAll, OnStore and OnEquip on the
        // panel.
        for (int i = 0; i < 3; i++) ArtButton(filters[i], w.transform, "filter_" + filters[i].ToLowerInvariant(), -450, 120 - i * 60, panel, "On" + filters[i]);

        GameObject card = Ui("Card", w.transform, 0, -20, 360, 440);
        ItemCardBase info = card.AddComponent<ItemCardBase>();
        GameObject buy = ArtButton("Buy", card.transform, "btn_buy", 0, -180);
        Text buttonText = Label("ButtonText", buy.transform);
        GameObject reward = ArtButton("Reward", card.transform, "btn_reward_ad", 120, -180, info, "RewardButtonWork");
        reward.SetActive(false);
        // Pairs share a spot: the two arena icons at (-120, 180), damage and armor at (0, 60), the
        // state and not-found texts at (0, -140), and the buy button and in-app opener at (0,
        // -180).
        Set(info, "_silverArenaIcon", Picture("SilverArena", card.transform, "arena_silver", -120, 180).gameObject,
            "_goldArenaIcon", Picture("GoldArena", card.transform, "arena_gold", -120, 180).gameObject,
            "_lockItem", Picture("Lock", card.transform, "lock", 120, 180).gameObject,
            "_rewardButton", reward,
            "_itemName", Label("ItemName", card.transform, "", 0, 140),
            "_damageItem", Label("Damage", card.transform, "", 0, 60),
            "_delayAttackItem", Label("AttackDelay", card.transform, "", 0, 20),
            "_armorItem", Label("Armor", card.transform, "", 0, 60),
            "_itemPrice", Label("Price", card.transform, "", 0, -100),
            "_goldIcon", Picture("GoldIcon", card.transform, "coin", -60, -100).gameObject,
            "_buyButton", buy.GetComponent<Button>(),
            "_inAppButton", Opener("InApp", card.transform, shop, 0, -180),
            "_buttonText", buttonText,
            "_cardStateInfoText", Label("CardState", card.transform, "", 0, -140),
            "_notFoundInfoText", Label("NotFound", card.transform, "", 0, -140));
        // The panel and ArmoryManager refer to each other, so both references are set only here,
        // after both components were added.
        Set(panel, "_previousButton", previous, "_nextButton", next, "_cardInfo", info, "_armoryManager", armory,
            "_oneHandCounterText", counters[0], "_twoHandCounterText", counters[1], "_shieldCounterText", counters[2], "_armorCounterText", counters[3]);
        Set(armory, "_itemCardPanelManager", panel);
        return (RectTransform)w.transform;
    }

    /// <summary>
    /// The stats (left), the pending total with confirm and cancel, the in-app panel (right of
    /// the stats, so a tap on a stat is outside it) and the delta bars.
    /// </summary>
    public static RectTransform Character(GameObject shop)
    {
        GameObject w = Window("window_character");
        CharacterParamsCard card = w.AddComponent<CharacterParamsCard>();
        string[] stats = { "Health", "Strength", "Endurance" };
        Text[] counters = new Text[3];
        // Stat i has type i (Health 0, Strength 1, Endurance 2), with rows at y 150, 50 and -50
        // and its count label at x -480, left of the stat button at -250.
        for (int i = 0; i < 3; i++)
        {
            Stat(stats[i], w.transform, i, 150 - i * 100);
            counters[i] = Label(stats[i] + "Count", w.transform, "", -480, 150 - i * 100);
        }
        // The total panel sits under the stats at (-250, -200) and holds its text with confirm and
        // cancel, tied to ConfirmPurchaseStat and CancelPurchaseStat on the card.
        GameObject total = Ui("Total", w.transform, -250, -200, 400, 100);
        Text totalText = Label("TotalText", total.transform, "", -120, 0);
        ArtButton("Confirm", total.transform, "btn_confirm", 40, 0, card, "ConfirmPurchaseStat");
        ArtButton("Cancel", total.transform, "btn_cancel", 150, 0, card, "CancelPurchaseStat");
        Set(card, "_totalCard", total, "_healthCounterText", counters[0], "_strengthCounterText", counters[1],
            "_enduranceCounterText", counters[2], "_totalText", totalText);

        // Centred at x 250 with a 200 by 120 rect, the panel spans x 150 to 350 and is hidden at
        // build time.
        GameObject inApp = Picture("InAppPanel", w.transform, "inapp_panel", 250, 0).gameObject;
        ((RectTransform)inApp.transform).rect = new Rect(-100, -60, 200, 120);
        Text amount = Label("Amount", inApp.transform, "", 0, 25);
        Opener("InAppShop", inApp.transform, shop, 0, -25);
        inApp.SetActive(false);
        Add<CharacterParamsInAppPanel>(w, "_inAppPanel", inApp, "_amountText", amount,
            "_noMoneyButtonActive", Sprite("btn_money_active"), "_noMoneyButtonInactive", Sprite("btn_money"));

        GameObject delta = Ui("Delta", w.transform, 250, -200, 300, 150);
        delta.AddComponent<MainCharacteraramsDelta>();
        // _paramType 0 to 2 here stands for Strength, Speed and Armor, not the stat types above.
        string[] bars = { "Strength", "Speed", "Armor" };
        for (int i = 0; i < 3; i++)
        {
            GameObject bar = Ui(bars[i] + "Bar", delta.transform, 0, 50 - i * 50, 300, 40);
            Add<ShowerCharParamDelta>(bar, "_paramType", i, "_saved", Picture(bars[i] + "Saved", bar.transform, "bar"),
                "_current", Picture(bars[i] + "Current", bar.transform, "bar"));
        }
        return (RectTransform)w.transform;
    }

    /// <summary>
    /// A stat: the button (its click is CharacterParamsSetting.Click) with its value, price, plus,
    /// money button, coin, value back and at-maximum text, shown as for an available point.
    /// </summary>
    public static void Stat(string name, Transform parent, int type, float y)
    {
        GameObject stat = ArtButton(name, parent, "stat_" + name.ToLowerInvariant(), -250, y);
        CharacterParamsSetting setting = stat.AddComponent<CharacterParamsSetting>();
        stat.GetComponent<Button>().onClick.AddPersistentListener(setting, "Click");
        // Money shares (120, 0) with the plus, and Max shares (60, 0) with the price; both start
        // hidden, leaving the plus and price visible.
        GameObject money = Picture(name + "Money", stat.transform, "btn_money", 120, 0).gameObject;
        money.SetActive(false);
        Text max = Label(name + "Max", stat.transform, "Max", 60, 0);
        max.gameObject.SetActive(false);
        // The value label and its back picture both sit at (-120, 0); the money button is passed
        // as its Image.
        Set(setting, "_value", Label(name + "Value", stat.transform, "", -120, 0), "_price", Label(name + "Price", stat.transform, "", 60, 0),
            "_buttonPlus", Picture(name + "Plus", stat.transform, "btn_plus", 120, 0).gameObject, "_buttonMoney", money.GetComponent<Image>(),
            "_coinIcon", Picture(name + "Coin", stat.transform, "coin", 20, 0).gameObject,
            "_valueBack", Picture(name + "Back", stat.transform, "value_back", -120, 0).gameObject, "_atMaxText", max, "_type", type);
    }

    public static void Settings(GameObject info)
    {
        GameObject w = Window("window_settings");
        // The groups come from Mixers, which BuildPrefabs has already run; the sliders are 400 by
        // 40, at y 200 and 130.
        Add<GladiatorMenuSetting>(w, "_musicMixer", MusicGroup, "_effectMixer", EffectsGroup,
            "_musicSlider", Ui("Music", w.transform, 0, 200, 400, 40).AddComponent<Slider>(),
            "_effectSlider", Ui("Effects", w.transform, 0, 130, 400, 40).AddComponent<Slider>());
        GameObject restart = ArtButton("RestartTutorial", w.transform, "btn_tutorial", 0, 40);
        // The TutorialRestarter sits on the restart button itself, and its RestartTutorila is the
        // click's persistent listener.
        restart.GetComponent<Button>().onClick.AddPersistentListener(restart.AddComponent<TutorialRestarter>(), "RestartTutorila");
        Opener("Info", w.transform, info, 0, -40);
        string[] names = { "Rate", "News", "Review" };
        // Rate, News and Review at x -200, 0 and 200 send "Settings_" plus their name; only News
        // gets _oncePerSession, and only Review gets _oncePerUser.
        for (int i = 0; i < 3; i++)
        {
            Add<AnalyticEventOnBtnUp>(ArtButton(names[i], w.transform, "btn_" + names[i].ToLowerInvariant(), -200 + i * 200, -160),
                "_eventName", "Settings_" + names[i], "_oncePerSession", i == 1, "_oncePerUser", i == 2);
        }
    }

    /// <summary>
    /// The shop: its own canvas, InAppsManager, a gold pack a product, the spinner and close
    /// (the checker opens it from the scene); the error and complete panels are its prefabs.
    /// </summary>
    public static GameObject Shop()
    {
        // The complete and error panels come before the shop because InAppsManager takes both as
        // prefabs.
        GameObject complete = Prefab("CompletePanel");
        complete.AddComponent<InfoPanelBase>();
        GameObject mark = Picture("ItemMark", complete.transform, "item_mark", 100, 100).gameObject;
        mark.SetActive(false);
        Add<InAppsCompletePanel>(complete, "_image", Picture("BonusIcon", complete.transform, null, 0, 50),
            "_text", Label("BonusText", complete.transform, "", 0, -50), "_itemMark", mark);

        GameObject error = Prefab("ErrorPanel");
        InAppsErrorPanel panel = error.AddComponent<InAppsErrorPanel>();
        // A repeated purchase that completes goes to OnCompletePurchased; a failed one, the close
        // button and Ok all end in OnClose.
        IAPButton repeat = ArtButton("Repeat", error.transform, "btn_repeat", 100, -80).AddComponent<IAPButton>();
        repeat.onPurchaseComplete.AddPersistentListener(panel, "OnCompletePurchased");
        repeat.onPurchaseFailed.AddPersistentListener(panel, "OnClose");
        Set(panel, "_closeButton", ArtButton("ErrorClose", error.transform, "btn_close", 180, 120, panel, "OnClose"),
            "_okeyButton", ArtButton("Ok", error.transform, "btn_ok", 0, -80, panel, "OnClose"), "_repeatButton", repeat,
            "_errorTitleText", Label("ErrorTitle", error.transform, "", 0, 80), "_errorDescriptionText", Label("ErrorText", error.transform));

        GameObject shop = Prefab("Shop");
        ((RectTransform)shop.transform).rect = new Rect(-500, -300, 1000, 600);
        shop.AddComponent<Canvas>();
        // Pack amounts name the sprite, button and product id alike: 5000 gives sprite "gold5000",
        // button "Gold5000" and an id ending in "gold5000".
        int[] packs = { 1000, 5000, 10000, 20000, 30000 };
        Sprite[] sprites = new Sprite[5];
        for (int i = 0; i < 5; i++) sprites[i] = Sprite("gold" + packs[i]);
        InAppsManager manager = Add<InAppsManager>(shop, "_purchaseCompletePanelPrefab", complete, "_errorPurchasePanelPrefab", error, "_sprites", sprites);
        GameObject spinner = Picture("Spinner", shop.transform, "spinner").gameObject;
        spinner.SetActive(false);
        InAppsLoadingSpinner spin = Add<InAppsLoadingSpinner>(shop, "_spinner", spinner.transform);
        for (int i = 0; i < 5; i++)
        {
            // Pack i sits at x -400 + 200i; its art is the sprite's name, a click calls StartSpin,
            // and the IAPButton reports completion and failure to the manager.
            GameObject pack = ArtButton("Gold" + packs[i], shop.transform, sprites[i].name, -400 + i * 200, 0, spin, "StartSpin");
            IAPButton iap = Add<IAPButton>(pack, "productId", "com.lornemex.gwf.gold" + packs[i]);
            iap.onPurchaseComplete.AddPersistentListener(manager, "OnCompletePurchased");
            iap.onPurchaseFailed.AddPersistentListener(manager, "OnFailPurchase");
        }
        ArtButton("Close", shop.transform, "btn_close", 450, 250, manager, "OnCloseInAppPanel");
        return shop;
    }

    /// <summary>
    /// A window prefab: a screen-sized panel.
    /// </summary>
    public static GameObject Window(string name)
    {
        // Centred, the rect spans x -500 to 500 and y -300 to 300, inside the 1280 by 640
        // container.
        GameObject w = Prefab(name);
        ((RectTransform)w.transform).rect = new Rect(-500, -300, 1000, 600);
        return w;
    }

    /// <summary>
    /// A button whose click opens a panel prefab in "mainWindow" (InfoPanelButton): the shop or
    /// the info panel.
    /// </summary>
    public static Button Opener(string name, Transform parent, GameObject panel, float x, float y)
    {
        // Only the panel's name picks the art: "Shop" gets btn_shop and anything else gets
        // btn_info; the Button is returned for Armory's _inAppButton.
        GameObject b = ArtButton(name, parent, panel.name == "Shop" ? "btn_shop" : "btn_info", x, y);
        // An InfoPanelButton on the same object holds the panel as _infoPanelPrefab, and its
        // ShowInfoPanel is the click's persistent listener.
        b.GetComponent<Button>().onClick.AddPersistentListener(Add<InfoPanelButton>(b, "_infoPanelPrefab", panel), "ShowInfoPanel");
        return b.GetComponent<Button>();
    }

    /// <summary>
    /// One stats value fills Health, Strength and Endurance, so Fighter(7, 16, 9, ...) has 16 in
    /// each.
    /// </summary>
    public static TournamentAsset.FighterParameters Fighter(int look, float stats, int weapon, WeaponType kind, int shield = -1, int armor = -1)
    {
        return new TournamentAsset.FighterParameters
        {
            Appearance = look, Health = stats, Strength = stats, Endurance = stats,
            WeaponAppearance = weapon, WeaponKind = kind, ShieldAppearance = shield, ArmorAppearance = armor
        };
    }
}
