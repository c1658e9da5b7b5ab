using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using AdapterRPGtoTPC;
using DZ_RPG_Engine;
using TPC_Controller.DZInteractiveObject;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The example host: does Unity's part. Loads scene 0, runs the frames, and reads a player's
/// commands from standard input, one a line (see README).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Saves go under the first argument, or "save" when none is given. The path is resolved
        // against the current directory at startup.
        Application.persistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "save");
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Blank lines are skipped without an echo.
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                // Empty entries are dropped, so repeated spaces are harmless. Only the space
                // character separates tokens.
                Command(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                // A bad line only prints its error and the loop goes on. A missing token throws
                // IndexOutOfRange and a bad number throws FormatException.
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    /// <summary>
    /// Hands the scene builders to the engine and loads scene 0.
    /// </summary>
    public static void Start()
    {
        // This runs on every LoadScene. Clearing the handed-out names first makes fighter
        // numbering restart at 1 in each scene.
        SceneManager.SceneBuilder = scene =>
        {
            _named.Clear();
            Scenes.Build(scene);
        };
        SceneManager.LoadScene(0);
        Frames(Settle);
    }

    /// <summary>
    /// Frames run after a release or a scene load, so what it opened is on screen: the frame of
    /// the release (or of the load), the new objects' Start (a menu opening its window), and the
    /// window's own Start and first Update.
    /// </summary>
    private const int Settle = 3;

    public static void Command(string[] c)
    {
        switch (c[0])
        {
            case "scene":
                SceneManager.LoadScene(int.Parse(c[1]));
                Frames(Settle);
                break;
            case "click":
                // The count is optional and defaults to 1. Each click is a press, one frame, a
                // release and then Settle frames.
                int times = c.Length > 2 ? int.Parse(c[2]) : 1;
                for (int i = 0; i < times; i++)
                {
                    // The target is looked up again on every click, since the previous click may
                    // have replaced it.
                    GameObject target = Find(c[1]);
                    EventSystem.Press(target);
                    Frames(1);
                    EventSystem.Release(target);
                    Frames(Settle);
                }
                break;
            case "down":
                // The press stays held until a matching "up".
                EventSystem.Press(Find(c[1]));
                Frames(1);
                break;
            case "up":
                EventSystem.Release(Find(c[1]));
                Frames(Settle);
                break;
            case "wait":
                // Seconds become frames at 60 a second, rounded: "wait 0.5" runs 30 frames. A
                // negative value runs none. The invariant culture makes "." the decimal point.
                Frames((int)Math.Round(float.Parse(c[1], CultureInfo.InvariantCulture) * 60));
                break;
            case "kill":
                HumanAdapter victim = Fighter(c[1]);
                // The third token is not read. The killer is the fourth.
                victim.Kill(Fighter(c[3]).HumanRPGObject);
                Frames(1);
                break;
            case "key":
                CrossPlatformInputManager.SetButtonUp(c[1]);
                Frames(1);
                break;
            case "drag":
                Joystick joystick = Find(c[1]).GetComponent<Joystick>();
                // The raw position is held for one frame, then the stick goes back to centre for
                // one more.
                joystick.SetJoystickPositionRaw(new Vector2(float.Parse(c[2], CultureInfo.InvariantCulture), float.Parse(c[3], CultureInfo.InvariantCulture)));
                Frames(1);
                joystick.SetJoystickPositionRaw(new Vector2(0, 0));
                Frames(1);
                break;
            case "slider":
                Find(c[1]).GetComponent<Slider>().value = float.Parse(c[2], CultureInfo.InvariantCulture);
                Frames(1);
                break;
            case "internet":
                // Any word but "on" turns it off.
                AdsManager.InternetOn = c[1] == "on";
                break;
            case "remote":
                Dictionary<string, string> keys = new Dictionary<string, string>();
                // Tokens are read as key and value pairs. An unpaired last token is ignored, and a
                // repeated key keeps its last value.
                for (int i = 1; i + 1 < c.Length; i += 2) keys[c[i]] = c[i + 1];
                RemoteSettings.Set(keys);
                break;
            case "ads":
                // Any word but "on" turns it off.
                AdsManager.AdsOn = c[1] == "on";
                break;
            case "show":
                Show();
                break;
            case "data":
                Data();
                break;
            default:
                Console.WriteLine("unknown command: " + c[0]);
                break;
        }
    }

    /// <summary>
    /// Runs frames of 1/60 s, naming the fighters as they are spawned.
    /// </summary>
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            EngineLoop.Step();
            // Naming after every step gives a fighter its name in the frame it appears.
            NameFighters();
        }
    }

    /// <summary>
    /// An active object by name ("(Clone)" may be left out).
    /// </summary>
    public static GameObject Find(string name)
    {
        Transform[] all = UnityEngine.Object.FindObjectsOfType<Transform>();
        // An exact name wins over "(Clone)". Between equal names, the first one FindObjectsOfType
        // returns wins.
        Transform found = all.FirstOrDefault(t => t.name == name) ?? all.FirstOrDefault(t => t.name == name + "(Clone)");
        if (found == null) throw new ArgumentException("no active object " + name);
        return found.gameObject;
    }

    private static HumanAdapter Fighter(string name)
    {
        return Find(name).GetComponentInChildren<HumanAdapter>();
    }

    /// <summary>
    /// The player is "player"; fighters of the player's fraction "ally1", "ally2"...; the others
    /// "enemy1", "enemy2"..., in the order they enter.
    /// </summary>
    private static void NameFighters()
    {
        InteractiveObject[] all = InteractiveObject.GetAll();
        // The first player-controlled human is the player. While there is none, every other
        // fighter is counted an enemy.
        HumanCharacter player = all.Select(o => o.GetComponent<HumanAdapter>()).Where(a => a != null)
            .Select(a => a.HumanRPGObject).FirstOrDefault(h => h.ControlledByPlayer);
        foreach (InteractiveObject o in all)
        {
            Transform root = o.ObjTransform.root;
            HumanAdapter adapter = o.GetComponent<HumanAdapter>();
            // A renamed root no longer reads "Fighter", so each fighter is named only once.
            if (adapter == null || root.name != "Fighter") continue;
            HumanCharacter h = adapter.HumanRPGObject;
            string kind = h.ControlledByPlayer ? "player" : player != null && h.FractionMask == player.FractionMask ? "ally" : "enemy";
            if (kind != "player")
            {
                int n = 1;
                while (_named.Contains(kind + n)) n++;
                kind += n;
                _named.Add(kind);
            }
            root.name = kind;
        }
    }

    private static readonly HashSet<string> _named = new HashSet<string>();

    private static void Show()
    {
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            foreach (Component c in t.GetComponents<Component>())
            {
                Text text = c as Text;
                if (text != null && text.enabled) Console.WriteLine("  " + t.name + ": " + text.text);
                Slider slider = c as Slider;
                // Values print with at most two decimals: 0.5 as "0.5" and 0.333 as "0.33".
                if (slider != null && slider.enabled) Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0}: {1:0.##}", t.name, slider.value));
                Image image = c as Image;
                if (image != null && image.enabled)
                {
                    // "-" stands for an image with no sprite.
                    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0}: {1} {2:0.##}", t.name, image.sprite == null ? "-" : image.sprite.name, image.fillAmount));
                }
            }
        }
    }

    private static void Data()
    {
        GameData data = GameData.GetGameData();
        HumanCharacter h = data.MainCharacter;
        Console.WriteLine("  gold: " + data.CurrentGold + ", progress: " + data.CurrentProgress);
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  health: {0}, strength: {1}, endurance: {2}", h.MaxHealth, h.MaxSterngth, h.MaxEndurence));
        foreach (var carried in h.ClosedOnHuman.AllCarringObjects)
        {
            Console.WriteLine("  carried: " + carried.UsedClosingType + " " + Describe(carried.CarredRPGGameObject));
        }
        foreach (RPGGameObject item in data.GetPurchasedItems())
        {
            Console.WriteLine("  purchased: " + Describe(item));
        }
    }

    private static string Describe(RPGGameObject item)
    {
        Weapon w = item as Weapon;
        if (w != null) return string.Format(CultureInfo.InvariantCulture, "{0} #{1} (mass {2}, length {3})", w.Weapon_Type, w.Appearance, w.Mass, w.Length);
        ClothArmor a = item as ClothArmor;
        // Anything that is neither a weapon nor armour shows only its appearance number.
        return a != null ? string.Format(CultureInfo.InvariantCulture, "armour #{0} (power {1})", a.Appearance, a.ArmorPower) : "item #" + item.Appearance;
    }
}
