using System;
using AdapterRPGtoTPC;
using BattleGenerator;
using BattleGenerator.Tutorial;
using DZ_RPG_Engine;
using DZTimeScale;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using static Kit;
using static ArenaParts;

/// <summary>
/// Scenes 1 (the arena), 2 and 5 (the tutorial) and 3 (the other main menu).
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Scene 1: seat groups for team matches, spawn points for deathmatches, the cage, and the
    /// canvas with the HUD, the end-of-battle panels and the messages.
    /// </summary>
    static void Arena()
    {
        // One seat group a team, facing each other across the sand.
        GameObject command = Obj("CommandSpawn");
        command.AddComponent<CommandMathSpawnSystem>();
        for (int team = 0; team < 2; team++)
        {
            GameObject group = Turned(Obj("Team" + (team + 1), command.transform, 0, 0, team == 0 ? -6 : 6), team * 180);
            for (int seat = 0; seat < 4; seat++) Obj("Seat" + (seat + 1), group.transform, (seat - 1.5f) * 3);
        }
        // Six points on a circle of radius 15, 15 units apart, each facing the middle.
        GameObject deathmatch = Obj("DeathmatchSpawn");
        deathmatch.AddComponent<DeathMathSpawnSystem>();
        for (int i = 0; i < 6; i++)
        {
            float a = i * 60 * (float)Math.PI / 180;
            Turned(Obj("Point" + (i + 1), deathmatch.transform, 15 * (float)Math.Sin(a), 0, 15 * (float)Math.Cos(a)), i * 60 + 180);
        }
        Obj("Cage", null, 0, 0, 20).AddComponent<cageOpening>();

        Transform canvas = NewCanvas();
        GameObject hud = Ui("HUD", canvas, 0, 0, 800, 600);
        Add<StaminaBar>(Picture("StaminaBar", hud.transform, "stamina_bar", 0, 280).gameObject);
        Add<GameEndController>(canvas.gameObject, "_vctrPanelPrefub", VictoryPanel(), "_deadPanelPrefub", DeadPanel(),
            "_pausePanelPrefub", PausePanel(), "_hideOnEnd", new[] { hud });
        Messages(canvas);
    }

    /// <summary>
    /// Scenes 2 and 5: the player's spawn point, a pre-placed enemy, and the tutorial's two steps
    /// with the controls they reveal.
    /// </summary>
    static void Tutorial()
    {
        Obj("PlayerSpawnPoint").AddComponent<PlayerSpawnPoint>();
        HumanCharacter enemy = new HumanCharacter(new Vector3(0, 0, 3), Quaternion.Euler(0, 180, 0), 1, 10, 80) { FractionMask = 2 };
        SpawnerRPGObjects.Spawn(enemy);

        Transform canvas = NewCanvas();
        Button attack = ArtButton("AttackButton", canvas, "btn_attack", 300, -200).GetComponent<Button>();
        Joystick joystick = Ui("BlockJoystick", canvas, -300, -200, 200, 200).AddComponent<Joystick>();
        Picture("JoystickBase", joystick.transform, "joystick");
        attack.gameObject.SetActive(false);
        joystick.gameObject.SetActive(false);
        Add<GamePauseMenuBtn>(Picture("PauseButton", canvas, "btn_pause", 350, 270).gameObject);
        Messages(canvas);

        GameObject tutorial = Obj("Tutorial");
        TSSimpleAttack stepAttack = Add<TSSimpleAttack>(Step("StepAttack", tutorial), "_buttonClickHintPrefab", ClickHint());
        TSEvade stepEvade = Add<TSEvade>(Step("StepEvade", tutorial), "_joystickSwipeHintPrefab", SwipeHint());
        Add<TutorialInitializer>(tutorial, "AttackButton", attack, "BlockJoystick", joystick, "_steps", new object[] { stepAttack, stepEvade });
    }

    /// <summary>
    /// Scene 3: the global MainMenuManager, its character point, four panels and the buttons
    /// that switch them.
    /// </summary>
    static void OtherMainMenu()
    {
        GameObject point = Turned(Obj("PlayerPoint", null, 0, 0, 2), 180);
        Transform canvas = NewCanvas();
        GameObject main = Label("MainMenuPanel", canvas, "Main menu").gameObject;
        GameObject pit = Label("FightPitPanel", canvas, "Fight pit").gameObject;
        GameObject armory = Label("ArmoryPanel", canvas, "Armory").gameObject;
        GameObject preferences = Label("PreferencesPanel", canvas, "Preferences").gameObject;
        pit.SetActive(false);
        armory.SetActive(false);
        preferences.SetActive(false);
        MainMenuManager manager = Add<MainMenuManager>(Obj("MainMenuManager"), "_playerSpawnPoint", point.transform,
            "_mainMenu", main, "_fightPit", pit, "_armory", armory, "_preferences", preferences);
        string[] buttons = { "ToMainMenu", "OnMainMenu", "ToFightPit", "OnFightPit", "ToArmory", "OnArmory", "ToPreferences", "OnPreferences" };
        for (int i = 0; i < buttons.Length; i += 2) ArtButton(buttons[i], canvas, "btn_" + buttons[i].Substring(2).ToLowerInvariant(), -300 + i * 75, -250, manager, buttons[i + 1]);
    }
}

/// <summary>
/// The shapes the three scenes share and their prefabs (file-local, so they meet no other part of Scenes).
/// </summary>
file static class ArenaParts
{
    // ---- scene 1's prefabs ----

    public static Transform VictoryPanel()
    {
        GameObject panel;
        if (HasPrefab("VictoryPanel", out panel)) return panel.transform;
        panel = Prefab("VictoryPanel");
        ResultLabels(panel.transform, true);
        Image league = Picture("NewLeague", panel.transform, null, 0, 200);
        league.enabled = false;
        Add<ResultNewLigaShower>(league.gameObject, "_ligaSprites", new[] { Sprite("league_1"), Sprite("league_2"), Sprite("league_3"), Sprite("league_final") },
            "_cutscenes", new Transform[4]);

        GameObject doubleDone = Label("DoubleDone", panel.transform, "Gold doubled", -150, -100).gameObject;
        doubleDone.SetActive(false);
        Add<BtnDoubleGoldForAds>(Picture("DoubleGold", panel.transform, "btn_double_gold_ad", -150, -100).gameObject,
            "_showObjs", new[] { doubleDone }, "_hideObjs", new GameObject[0]);
        Text maxDone = Label("MaxGoldDone", panel.transform, "Maximum gold", 150, -150);
        maxDone.gameObject.SetActive(false);
        GameObject maxGold = Picture("MaxGoldAd", panel.transform, "btn_max_gold_ad", 150, -100).gameObject;
        Add<BtnMaxGoldForAds>(maxGold, "_objectForHide", maxGold, "_objectForShow", maxDone.gameObject, "_objectForMove", maxDone.transform);

        ExitButtons(panel.transform);
        return panel.transform;
    }

    public static Transform DeadPanel()
    {
        GameObject panel;
        if (HasPrefab("DeadPanel", out panel)) return panel.transform;
        panel = Prefab("DeadPanel");
        ResultLabels(panel.transform, false);
        ExitButtons(panel.transform);

        // The need-weapon window comes before its checker: the panel's activation has passed it
        // (inactive) when the checker's OnEnable shows it, so it wakes once.
        GameObject window = Ui("NeedWeaponWindow", panel.transform, 0, 0, 400, 300);
        Label("NeedWeaponText", window.transform, "Their armour stops your weapon: take the mace", 0, 100);
        Text needed = Label("NeededGold", window.transform, "", 0, 50);
        GameObject owned = Label("MaceOwned", window.transform, "Mace equipped", 0, 0).gameObject;
        owned.SetActive(false);
        GameObject ads = Picture("MaceAds", window.transform, "btn_mace_ad", -100, -80).gameObject;
        GameObject buy = Picture("MaceBuy", window.transform, "btn_mace_buy", 0, -80).gameObject;
        GameObject equip = Picture("MaceEquip", window.transform, "btn_mace_equip", 100, -80).gameObject;
        equip.SetActive(false);
        object[] toHide = { ads, buy, equip, needed.gameObject };
        foreach (GameObject b in new[] { ads, buy, equip }) Add<OnFailNWBuyMace>(b, "_toHide", toHide, "_toShow", new object[] { owned });
        Add<OnFailNeedGold>(window, "_nededGoldText", needed, "_nededGoldObject", needed.gameObject, "_btnForAds", ads, "_btnEquip", equip, "_btnBuy", buy);
        window.SetActive(false);
        Add<OnFailNeedWeapon>(Ui("NeedWeaponCheck", panel.transform), "_needWeaponWindow", window);
        return panel.transform;
    }

    public static Transform PausePanel()
    {
        GameObject panel;
        if (HasPrefab("PausePanel", out panel)) return panel.transform;
        panel = Prefab("PausePanel");
        Add<TimeScaleLimitContainer>(panel, "_scale", 0f);
        Label("PauseTitle", panel.transform, "Pause", 0, 100);
        GameObject menu = Picture("Menu", panel.transform, "btn_menu").gameObject;
        GameObject confirm = Ui("LeaveConfirm", panel.transform, 0, 0, 400, 200);
        Label("LeaveText", confirm.transform, "Leave the battle? The bet is lost.", 0, 50);
        Add<GamePauseLeaveDmConfirmBtn>(Picture("ConfirmLeave", confirm.transform, "btn_confirm", 0, -50).gameObject);
        confirm.SetActive(false);
        Add<GamePauseMenuBtn>(menu, "_hideElements", new[] { menu }, "_showElements", new[] { confirm });
        return panel.transform;
    }

    /// <summary>
    /// The result's labels: kills/enemies, and on a win the gold per kill, total and maximum.
    /// </summary>
    public static void ResultLabels(Transform panel, bool win)
    {
        Label("Title", panel, win ? "Victory" : "Defeat", 0, 250);
        Add<ResultScoreShower>(Label("Score", panel, "", 0, 150).gameObject);
        if (!win) return;
        Add<ResultPriceGoldShower>(Label("GoldPerKill", panel, "", 0, 100).gameObject);
        Add<ResultAllGoldShower>(Label("TotalGold", panel, "", 0, 50).gameObject);
        Add<ResultMaxGoldShower>(Label("MaxGold", panel, "", 0, 0).gameObject);
    }

    /// <summary>
    /// The exit buttons: next, restart and to the menu after a story battle; next and to the
    /// menu after a single battle. Their names differ so each can be tapped by name.
    /// </summary>
    public static void ExitButtons(Transform panel)
    {
        GameObject exits = Ui("ExitButtons", panel, 0, -250, 600, 80);
        GameObject tournament = Ui("TournamentExit", exits.transform, 0, 0, 600, 80);
        Picture("Next", tournament.transform, "btn_next", 200).gameObject.AddComponent<ResultBtnNext>();
        Picture("Restart", tournament.transform, "btn_restart_ad", 0).gameObject.AddComponent<ResultBtnRestart>();
        Add<ResultBtnToMainMenu>(Picture("ToMenu", tournament.transform, "btn_to_menu", -200).gameObject,
            "_preloadedPanels", new[] { Scenes.WindowPrefab("window_armory"), Scenes.WindowPrefab("window_tournament") });
        GameObject single = Ui("SingleExit", exits.transform, 0, 0, 600, 80);
        Picture("Next2", single.transform, "btn_next", 200).gameObject.AddComponent<ResultBtnNext>();
        Add<ResultBtnToMainMenu>(Picture("ToMenu2", single.transform, "btn_to_menu", -200).gameObject,
            "_preloadedPanels", new[] { Scenes.WindowPrefab("window_armory"), Scenes.WindowPrefab("window_deathmatch") });
        Add<ExitBtnsContainer>(exits, "_btnsForTournament", tournament, "_btnsForSingle", single);
    }

    // ---- the tutorial's prefabs ----

    public static GameObject Step(string name, GameObject tutorial)
    {
        GameObject step = Obj(name, tutorial.transform);
        Add<TimeScaleLimitContainer>(step, "_scale", 0.2f).enabled = false;
        return step;
    }

    /// <summary>
    /// A finger pressing a button: its placeholder controller plays FingerDown while "down" is
    /// set and FingerUp otherwise; a circle marks the press.
    /// </summary>
    public static ButtonClickHint ClickHint()
    {
        GameObject hint;
        if (HasPrefab("ClickHint", out hint)) return hint.GetComponent<ButtonClickHint>();
        hint = Prefab("ClickHint");
        Animator finger = Animated(Picture("Finger", hint.transform, "finger").gameObject, "FingerUp", "down", "FingerDown", "FingerUp");
        GameObject circle = Picture("Circle", hint.transform, "circle").gameObject;
        circle.SetActive(false);
        return Add<ButtonClickHint>(hint, "_animator", finger, "_circle", circle, "DrawCircle", true);
    }

    /// <summary>
    /// A hand swiping over the joystick: its placeholder controller restarts the swipe on "reset".
    /// </summary>
    public static JoystickSwipeHint SwipeHint()
    {
        GameObject hint;
        if (HasPrefab("SwipeHint", out hint)) return hint.GetComponent<JoystickSwipeHint>();
        hint = Prefab("SwipeHint");
        Animated(Picture("Hand", hint.transform, "finger").gameObject, "Idle", "reset", "Swipe", null);
        return hint.AddComponent<JoystickSwipeHint>();
    }

    public static Animator Animated(GameObject go, string defaultState, string parameter, string whenTrue, string whenFalse)
    {
        RuntimeAnimatorController controller = new RuntimeAnimatorController { name = go.name + "Controller", defaultState = defaultState };
        controller.switches.Add(new RuntimeAnimatorController.StateSwitch { parameter = parameter, whenTrue = whenTrue, whenFalse = whenFalse });
        return Add<Animator>(go, "runtimeAnimatorController", controller);
    }

    // ---- shared shapes ----

    public static Transform NewCanvas()
    {
        GameObject canvas = Ui("Canvas", null, 0, 0, 800, 600);
        canvas.AddComponent<Canvas>();
        return canvas.transform;
    }

    public static GameObject Turned(GameObject go, float yaw)
    {
        go.transform.localRotation = Quaternion.Euler(0, yaw, 0);
        return go;
    }
}
