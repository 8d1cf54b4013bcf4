using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts on an empty engine, fresh tables, a save in a new temporary folder and the
/// game's statics as a new start has them. The helpers play the game as the host's commands do.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string SaveDir;

    protected static DataRead Data { get { return DataRead.getInstance(); } }

    protected GameTest()
    {
        SaveDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(SaveDir);
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", SaveDir);
        EngineLoop.Reset();
        Data.ClearAll();
        Home.target = JumpHomeTarget.Default;
        Manager.isToCamp = false;
        Manager.difficultyLevel = 0;
        LoadingManager.fromLevel = null;
        SlashTools.cancelTutorial = false;
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        Data.ClearAll();
        try { Directory.Delete(SaveDir, true); } catch (IOException) { }
    }

    protected static string Run(string command)
    {
        return HostCommands.Run(command);
    }

    /// <summary>Clicks the object at path and checks that the click reached it.</summary>
    protected static void Click(string path)
    {
        Assert.StartsWith("clicked", Run("click " + path));
    }

    /// <summary>T on the active object at path; null when no active object is there.</summary>
    protected static T Find<T>(string path) where T : Component
    {
        GameObject go = HostCommands.Find(path);
        return go == null ? null : go.GetComponent<T>();
    }

    protected static string TextAt(string path)
    {
        GameObject go = HostCommands.Find(path);
        Assert.True(go != null, "no active object at " + path);
        return go.GetComponent<Text>().text;
    }

    /// <summary>Starts the game as the host does on a save that has reached targetLevel (6: past the tutorial).</summary>
    protected static void Boot(int targetLevel = 6, int wait = 1)
    {
        TactilePlayerData.SetInt("targetLevel", targetLevel);
        Scenes.Boot();
        Run("wait " + wait);
    }

    /// <summary>Starts past the tutorial on the hub and lets the controller's own server time fetch (2 s after start) finish.</summary>
    protected static void BootOnHub()
    {
        Boot(wait: 3);
        Assert.NotNull(HostCommands.Find("UICamera(Clone)/Canvas"));
    }

    /// <summary>Loads the battle scene as the level screen's fight button does.</summary>
    protected static void EnterBattle()
    {
        LoadingManager.LoadingLevel("Level");
        Run("wait 1");
        Assert.Equal("Level", Application.loadedLevelName);
    }

    /// <summary>Loses the battle as the fall of its last hero does, and lets the defeat screen come up.</summary>
    protected static void LoseBattle()
    {
        Manager.Level.OnGameOver();
        Run("wait 1");
    }

    /// <summary>Drops the loaded save and tables, as a restart of the game does.</summary>
    protected static void Restart()
    {
        TactilePlayerData.CloseAutoSave(true);
        Data.ClearAll();
    }
}
