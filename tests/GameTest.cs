using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh game for each test: a new save folder (save file and PlayerPrefs), no loaded save, a
/// fresh engine, the ad switches on; the log (Debug.Log, analytics) captured.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly TextWriter _console = Console.Out;
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    protected readonly StringWriter Log = new StringWriter();

    protected GameTest()
    {
        EngineLoop.Reset();
        Application.persistentDataPath = _folder;
        GameData.Unload();
        AdsManager.InternetOn = AdsManager.AdsOn = true;
        GladiatorMainMenu.MainMenuManager.WindowPrefubsStack.Clear();
        Console.SetOut(Log);
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        Console.SetOut(_console);
        GameData.Unload();
        Directory.Delete(_folder, true);
    }

    /// <summary>
    /// Starts the example host in scene 0 and runs its commands, one a line.
    /// </summary>
    protected void Play(params string[] commands)
    {
        if (SceneRoot == null) Program.Start();
        foreach (string c in commands) Program.Command(c.Split(' '));
    }

    private static GameObject SceneRoot { get { return GameObject.Find("Canvas"); } }

    protected static GameObject Find(string name) { return Program.Find(name); }

    protected static string Text(string name) { return Find(name).GetComponent<UnityEngine.UI.Text>().text; }

    protected static GameData Data { get { return GameData.GetGameData(); } }

    /// <summary>
    /// How many times a line was logged.
    /// </summary>
    protected int Logged(string line)
    {
        int n = 0;
        foreach (string l in Log.ToString().Split('\n')) if (l.TrimEnd() == line) n++;
        return n;
    }
}
