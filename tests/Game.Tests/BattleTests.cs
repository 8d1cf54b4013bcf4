using System;
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;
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
    /// Boots a save that has reached targetLevel (its lineup is the first-run Warrior), then picks
    /// levelId on the map and fights it: LevelButton builds the level's infos,
    /// LevelInfosManager.Handle_levelInfo keeps them and FightButton loads the battle.
    /// </summary>
    static Players EnterLevel(int targetLevel, int levelId)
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
        Run("wait 0.5");
        Assert.Equal("Level", Application.loadedLevelName);
        return HostCommands.Find(Hero).GetComponent<Players>();
    }

    static Enemys[] Living()
    {
        return UnityEngine.Object.FindObjectsOfType<Enemys>().Where(e => !e.isDead).ToArray();
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    /// <summary>Lets time pass in short steps until the condition holds (at most 20 s).</summary>
    static void WaitUntil(Func<bool> condition)
    {
        for (int i = 0; i < 200 && !condition(); i++) Run("wait 0.1");
        Assert.True(condition());
    }

    /// <summary>
    /// One player turn: drags the hero onto the enemy, then waits until the enemy is dead or the
    /// enemies have answered and the hero may act again.
    /// </summary>
    static void Attack(Players hero, Enemys enemy)
    {
        Assert.StartsWith("dragged", Run("drag " + PathOf(hero.transform) + " " + PathOf(enemy.transform)));
        Assert.True(hero.isActioning);
        WaitUntil(() => enemy.isDead || !hero.isActioning);
    }

    [Fact]
    public void SpineAttackEventDealsTheHeroDamage()
    {
        // Level 4 opens on one Orc, which never dodges.
        Players warrior = EnterLevel(4, 4);
        Enemys orc = Living().Single();
        Assert.Equal(60, orc.hp);
        List<string> events = new List<string>();
        warrior.ani.state.Event += (state, track, e) => events.Add(e + " in " + state + ", orc hp " + orc.hp);

        Run("drag " + Hero + " " + PathOf(orc.transform));
        WaitUntil(() => warrior.ani.state.ToString() == "Attack");
        Assert.Empty(events);
        Assert.Equal(60, orc.hp);

        WaitUntil(() => events.Count > 0);
        Assert.True(orc.hp < 60);
        Assert.Equal(new[] { "Attack in Attack, orc hp " + orc.hp }, events);
        Assert.Contains("Level/EffectManager/HurtText  \"-" + (60 - orc.hp) + "\"", Run("show"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ClearingAFloorOpensTheGateOntoTheNext()
    {
        Players warrior = EnterLevel(3, 1);
        Enemys wolf = Living().Single();
        for (int turn = 0; turn < 10 && !wolf.isDead; turn++) Attack(warrior, wolf);
        Assert.True(wolf.isDead);

        // The gates close, the dead are cleared behind them, and the next floor comes in when
        // the left gate's opening tween completes.
        Transform gate = HostCommands.Find("Level/NextFloorGate/Gate_L").transform;
        Vector3 open = gate.position;
        WaitUntil(() => wolf == null);
        Assert.Equal(1, Manager.floorNum);
        Assert.True(HOTween.IsTweening(gate));
        Assert.Empty(Living());

        WaitUntil(() => Living().Length == 2);
        Assert.False(HOTween.IsTweening(gate));
        Assert.Equal(open, gate.position);
        Assert.NotNull(HostCommands.Find("Level/EnemyCreartor/Pos1/wolf1(Clone)"));
        Assert.NotNull(HostCommands.Find("Level/EnemyCreartor/Pos2/wolf1(Clone)"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void WinningTheLastFloorRaisesTheVictoryScreen()
    {
        Players warrior = EnterLevel(1, 1);
        int coins = PlayerData.MyCoins;
        for (int turn = 0; turn < 40 && Manager.floorNum < 2; turn++) {
            WaitUntil(() => Living().Length > 0 || Manager.floorNum >= 2);
            if (Living().Length > 0) Attack(warrior, Living().First());
        }
        WaitUntil(() => HostCommands.Find("BattleUICamera(Clone)/Canvas/Victroy/VictoryGround") != null);
        Assert.Contains("BattleUICamera(Clone)/Canvas/Victroy/VictoryGround  \"VICTORY\"", Run("show"));

        Run("wait 10");
        Assert.Equal(2, Manager.TargetLevel);
        Assert.Equal(3, Manager.levelInfo.getLevelStar());
        Assert.True(Manager.coins > 0);
        Assert.Equal(coins + Manager.coins, PlayerData.MyCoins);
        Assert.Contains("BattleUICamera(Clone)/Canvas/Victroy/RewardGround/Gold  \"+" + Manager.coins + "\"", Run("show"));
        Assert.Empty(EngineLoop.Exceptions);
    }
}
