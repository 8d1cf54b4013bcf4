using System.IO;
using UnityEngine;
using Xunit;
public class T7Scratch : GameTest
{
    [Fact]
    public void Explore()
    {
        Home.target = JumpHomeTarget.Default; Manager.isToCamp = false; LoadingManager.fromLevel = null;
        TactilePlayerData.SetInt("targetLevel", 6);
        Scenes.Boot(); HostCommands.Run("wait 1");
        var log = new System.Text.StringBuilder();
        LoadingManager.LoadingLevel("Level"); HostCommands.Run("wait 1");
        log.AppendLine(HostCommands.Show());
        Manager.Level.OnGameOver(); HostCommands.Run("wait 2");
        log.AppendLine("---- after game over"); log.AppendLine(HostCommands.Show());
        foreach (var c in File.ReadAllLines("/tmp/t7cmds.txt")) { log.AppendLine("> " + c); log.AppendLine(HostCommands.Run(c)); }
        foreach (var e in EngineLoop.Exceptions) log.AppendLine("EXC " + e);
        File.WriteAllText("/tmp/t7explore.txt", log.ToString());
    }
}
