using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Each test starts on an empty engine, fresh tables and a save in a new temporary folder.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string SaveDir;

    protected GameTest()
    {
        SaveDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(SaveDir);
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", SaveDir);
        EngineLoop.Reset();
        DataRead.getInstance().ClearAll();
    }

    public virtual void Dispose()
    {
        EngineLoop.Reset();
        DataRead.getInstance().ClearAll();
        try { Directory.Delete(SaveDir, true); } catch (IOException) { }
    }
}
