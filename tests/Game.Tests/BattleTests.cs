using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Issues 5 and 6: the battle scene "Level". Each test boots the game, enters a level as the level
/// screen's fight button does and plays it through the host's commands.
/// </summary>
public class BattleTests : GameTest
{
    const string Hero = "Level/PlayerCreator/PlayerCreator1/Warrior";

    public BattleTests()
    {
        Home.target = JumpHomeTarget.Default;
        Manager.isToCamp = false;
        Manager.difficultyLevel = 0;
        LoadingManager.fromLevel = null;
        SlashTools.cancelTutorial = false;
    }

    static string Run(string command)
    {
        return HostCommands.Run(command);
    }

    /// <summary>
    /// Boots a save that has reached targetLevel, then picks levelId on the map and fights it:
    /// LevelButton builds the level's infos, LevelInfosManager.Handle_levelInfo keeps them and
    /// FightButton loads the battle.
    /// </summary>
    static void EnterLevel(int targetLevel, int levelId)
    {
        TactilePlayerData.SetInt("targetLevel", targetLevel);
        Scenes.Boot();
        Run("wait 1");
        LevelInfos info = new LevelInfos();
        info.PreInit(levelId);
        info.Init(levelId);
        Manager.levelInfo = info;
        Manager.levelId = info.levelID;
        LoadingManager.LoadingLevel("Level");
        Run("wait 1");
        Assert.Equal("Level", Application.loadedLevelName);
    }

    static Enemys[] Enemies()
    {
        return Object.FindObjectsOfType<Enemys>().Where(e => !e.isDead).ToArray();
    }

    [Fact]
    public void Explore()
    {
        EnterLevel(3, 1);
        Enemys wolf = Enemies()[0];
        Players w = HostCommands.Find(Hero).GetComponent<Players>();
        w.ani.state.Event += (st, i, e) => System.Console.WriteLine("EVENT " + e + " " + st + " t=" + Time.time + " wolfhp=" + wolf.hp);
        System.Console.WriteLine(Run("drag " + Hero + " Level/EnemyCreartor/Pos1/wolf1(Clone)"));
        for (int i = 0; i < 40; i++) { Run("wait 0.25"); System.Console.WriteLine(i + " floor=" + Manager.floorNum + " wolf=" + wolf.hp + " hero=" + w.player.hp + " " + w.ani.state + " " + Manager.testString + " enemies=" + Enemies().Length + " exc=" + EngineLoop.Exceptions.Count); }
        System.Console.WriteLine(Run("show"));
        foreach (var e in EngineLoop.Exceptions) System.Console.WriteLine(e);
        Assert.Empty(EngineLoop.Exceptions);
    }
}
