using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the start does, on a PlayerPrefs file of its own, and drives it
/// with the start's commands. An exception inside the game fails the test.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid() + ".prefs");

    protected GameTest()
    {
        Console.SetOut(output);
        Services.Billing.AnswerPaidForTests(false);
        Restart();
    }

    /// <summary>
    /// A new start of the program on the same PlayerPrefs file: what a new process would not keep
    /// is set back.
    /// </summary>
    protected void Restart()
    {
        EngineLoop.Reset();
        PlayerPrefs.path = prefs;
        GameMgr.bp = BackPanel.Normal;
        MapManager.Instance.currentMap = MapManager.Instance.mapList[PlayerPrefs.GetInt("CurrentMap", 0)];
        Program.Boot();
    }

    /// <summary>
    /// Runs the commands and returns what they printed.
    /// </summary>
    protected string Do(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands)
            Program.Command(command);
        return output.ToString();
    }

    protected static GameObject Find(string name)
    {
        return Program.Find(name);
    }

    protected static string Text(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    protected static bool Shown(string name)
    {
        return Find(name) != null;
    }

    protected static PlayerManager Player { get { return PlayerManager.Instance; } }

    protected static Car CurrentCar { get { return CarManager.Instance.currentCar; } }

    public void Dispose()
    {
        Console.SetOut(console);
        if (File.Exists(prefs))
            File.Delete(prefs);
        Assert.Empty(EngineLoop.errors);
    }
}
