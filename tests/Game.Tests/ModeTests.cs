/*
 * Plays the game's side modes end to end from the hub: the infinity battle, tower floors, the
 * arena and the treasure hunt. Each test first seeds saved values through TactilePlayerData or the
 * data managers, before BootOnHub when the boot must read them. It then drives the screens by
 * object path with Click and the host's Run commands. Finally it checks the loaded scene, the
 * level data, the currencies and which objects exist. Timed steps are reached by fixed waits, by a
 * bounded polling loop, or by moving a saved timestamp back. Every test ends by requiring that
 * EngineLoop recorded no exception.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Game modes: each test boots the game past the tutorial and plays the mode
/// from the hub through the host's commands.
/// </summary>
public class ModeTests : GameTest
{
    [Fact]
    public void InfinityBattleRunsFromTheHubAndItsBoxesPayTheReachedStep()
    {
        BootOnHub();
        Click("UICamera(Clone)/Canvas/Infinity");
        Click("UICamera(Clone)/Canvas/InfinityBattle/Group/Start");
        // The wait lets the level scene finish loading before its level data is read.
        Run("wait 1");
        Assert.Equal("Level", Application.loadedLevelName);
        Assert.Equal(LevelInfos.LevelType.Infinity, Manager.levelInfo.levelType);
        // Starting the run puts the player on step 1 and leaves the day's remaining tries at 0.
        Assert.Equal(1, PlayerData.getCurInfinityBattleStep());
        Assert.Equal(0, PlayerData.getToadyLeftInfinityBattleTimes());

        // Losing on floor 1 keeps the reached step. The fail panel's Infinity button returns to
        // the hub, where the start button's text is compared verbatim against its continue
        // wording.
        LoseBattle();
        Click("BattleUICamera(Clone)/Canvas/Victroy/FailGround/Infinity");
        Run("wait 1");
        Assert.Equal("Home", Application.loadedLevelName);
        Assert.Equal("继续挑战", TextAt("UICamera(Clone)/Canvas/InfinityBattle/Group/Start"));

        // Rewards opens the award panel for the kept step, and Receive pays it out.
        Click("UICamera(Clone)/Canvas/InfinityBattle/Group/Rewards");
        Click("UICamera(Clone)/Canvas/InfinityBattle/Group/ReceiveAward/Receive");
        // The assert's upper end of 29 agrees with the comment's upper bound of 30 being excluded.
        Assert.InRange(PlayerData.MyCoins, 20, 29); // step 1: Random(20, 30) gold
        Assert.Equal(2, PlayerData.MyDiamonds);
        Assert.InRange(Data.getBackpackManager().getPropCount(ItemType.Equip, 1501), 1, 10);
        // Two seconds after the award is taken, the step is back to 0. With no tries left, NoTries
        // replaces the Start button.
        Run("wait 2");
        Assert.Equal(0, PlayerData.getCurInfinityBattleStep());
        Assert.NotNull(HostCommands.Find("UICamera(Clone)/Canvas/InfinityBattle/Group/NoTries"));
        Assert.Null(HostCommands.Find("UICamera(Clone)/Canvas/InfinityBattle/Group/Start"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void InfinityFloorCountsOnceWhenNextIsPressedAgainDuringTheGates()
    {
        BootOnHub();
        Click("UICamera(Clone)/Canvas/Infinity");
        Click("UICamera(Clone)/Canvas/InfinityBattle/Group/Start");
        Run("wait 1");
        foreach (Players hero in Object.FindObjectsOfType<Players>()) hero.player.hpMax = hero.player.hp = 100000; // the floor must be won
        Click("Level/UiManager/AutoFight");
        // The loop polls at most 600 times at 0.1 s, about a minute of game time. It stops as soon
        // as the step reaches 2. If the step never gets there, the asserts below fail instead of
        // the test hanging.
        for (int i = 0; i < 600 && PlayerData.getCurInfinityBattleStep() < 2; i++) Run("wait 0.1"); // the gates close on floor 1's end
        // The button's click handler is invoked directly, as a second press after the floor has
        // already counted. The step must stay at 2, and the gate's label must agree.
        HostCommands.Find("Level/NextFloorGate/NextFloorButton").GetComponent<UnityEngine.UI.Button>().onClick.Invoke(); // pressed again
        Run("wait 3");
        Assert.Equal(2, PlayerData.getCurInfinityBattleStep());
        Assert.Equal("当前层数:2", TextAt("Level/NextFloorGate/Step"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void TowerFloorOpensTheLevelInfoAndItsFightUsesADailyTry()
    {
        BootOnHub();
        Click("UICamera(Clone)/Canvas/Tower"); // the tower panel opens over the level map
        Assert.Null(HostCommands.Find("TowerCamera(Clone)/Canvas/Tower2/Fight")); // team level 1 < 5
        Assert.Equal("3/3", TextAt("TowerCamera(Clone)/Canvas/Tower1/Count"));
        // Fight on the first tower floor closes the tower camera and hands over to the level info
        // panel for level 10001.
        Click("TowerCamera(Clone)/Canvas/Tower1/Fight");
        Run("wait 0.5");
        Assert.Null(HostCommands.Find("TowerCamera(Clone)"));
        Assert.Equal("Level 10001", TextAt("LevelCamera(Clone)/Canvas/LevelInfos/Info/Name"));

        Click("LevelCamera(Clone)/Canvas/LevelInfos/Info/Fight");
        Run("wait 1");
        Assert.Equal("Level", Application.loadedLevelName);
        Assert.Equal(LevelInfos.LevelType.Tower, Manager.levelInfo.levelType);
        Assert.Equal(10001, Manager.levelId);
        // Entering the fight spends one of the three daily tries shown as 3/3, leaving 2.
        Assert.Equal(2, Data.getOtherDataManager().towerFightCountData.getValue());
        // TargetLevel is read before the victory call, so the next assert can show that a tower
        // win leaves it unchanged.
        int target = Manager.TargetLevel;
        Manager.Level.OnVictroy(victroyType.exp); // a won tower floor leaves the campaign where it was
        Assert.Equal(target, Manager.TargetLevel);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ArenaOpensOnTheServerTimeAndItsLevelCostsDiamondsAndATry()
    {
        // Twenty diamonds are seeded before boot; entering Arena2 must leave 10.
        TactilePlayerData.SetInt("MyDiamonds", 20);
        Data.getPassDataManager().setClear(5, 0, 3); // the arena's lock is lifted
        BootOnHub();
        // With the network off, the arena panel does not open. The same click after network on
        // opens it and shows Arena2's three tries.
        Run("network off");
        Click("UICamera(Clone)/Canvas/Arena");
        Assert.Null(HostCommands.Find("UICamera(Clone)/Canvas/ArenaGroup/Group"));
        Run("network on");
        Click("UICamera(Clone)/Canvas/Arena");
        Assert.Equal("3", TextAt("UICamera(Clone)/Canvas/ArenaGroup/Group/Arena2/Times"));

        // Arena2 is level 20002. Entering it costs 10 diamonds and one of its three tries.
        Click("UICamera(Clone)/Canvas/ArenaGroup/Group/Arena2");
        Run("wait 1");
        Assert.Equal("Level", Application.loadedLevelName);
        Assert.Equal(20002, Manager.levelId);
        Assert.Equal(10, PlayerData.MyDiamonds);
        Assert.Equal(2, PlayerData.GetChallengeTimes("Arena2"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void AWonArenaLevelPaysItsGoldAndItsReward()
    {
        TactilePlayerData.SetInt("MyDiamonds", 5);
        Data.getPassDataManager().setClear(5, 0, 3); // the arena's lock is lifted
        BootOnHub();
        Click("UICamera(Clone)/Canvas/Arena");
        Click("UICamera(Clone)/Canvas/ArenaGroup/Group/Arena1");
        Run("wait 1");
        Assert.Equal(20001, Manager.levelId);
        foreach (Players hero in Object.FindObjectsOfType<Players>()) hero.player.hpMax = hero.player.hp = 1000; // the wolves' bites must not decide the fight
        Click("Level/UiManager/AutoFight");
        // The loop polls until the victory panel's gold entry exists, with the same 600-step bound
        // as the floor loop.
        for (int i = 0; i < 600 && HostCommands.Find("BattleUICamera(Clone)/Canvas/Victroy/RewardGround/Gold") == null; i++) Run("wait 0.1");
        Assert.True(Manager.coins > 0);
        // Equality holds only if the player's coin total is exactly the gold the level paid.
        Assert.Equal(Manager.coins, PlayerData.MyCoins);
        Assert.Equal(2, Data.getBackpackManager().getPropCount(ItemType.Equip, 1501)); // pass row 20001: equip 1501 x2 at rate 100
        Assert.Equal("x 2", TextAt("BattleUICamera(Clone)/Canvas/Victroy/RewardGround/Item1/number"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ArenaTriesComeBackWhenTheDayTurnsWithThePanelClosed()
    {
        // Both keys are set before boot, so the saved count is what the panel reads and shows as
        // 1.
        TactilePlayerData.SetInt("Arena2Init", 1);
        TactilePlayerData.SetInt("Arena2ChallengeTimes", 1); // two tries used today
        Data.getPassDataManager().setClear(5, 0, 3);
        BootOnHub();
        Click("UICamera(Clone)/Canvas/Arena");
        Assert.Equal("1", TextAt("UICamera(Clone)/Canvas/ArenaGroup/Group/Arena2/Times"));
        Click("UICamera(Clone)/Canvas/ArenaGroup/Group/Close");
        // The saved day boundary moves to one second ahead, written in the same text format the
        // game stores. After the 3 s wait the tries are back to 3 with the panel closed, and
        // reopening the panel shows the new count.
        TactilePlayerData.SetString("ArenaTargetDate", System.DateTime.Now.AddSeconds(1).ToString("yyyy-MM-dd HH:mm:ss")); // the day turns in a second
        Run("wait 3");
        Assert.Equal(3, PlayerData.GetChallengeTimes("Arena2"));
        Click("UICamera(Clone)/Canvas/Arena");
        Assert.Equal("3", TextAt("UICamera(Clone)/Canvas/ArenaGroup/Group/Arena2/Times"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ArenaIsLockedUntilTheLastTutorialLevelIsCleared()
    {
        BootOnHub();
        // Run returns the command's output. It names ArenaLock because the lock object takes the
        // touch while level 5 is uncleared.
        Assert.Contains("ArenaLock", Run("click UICamera(Clone)/Canvas/Arena")); // the lock takes the touch
        Assert.Null(HostCommands.Find("UICamera(Clone)/Canvas/ArenaGroup/Group"));
        // Clearing only level 4 and reloading Home keeps the lock. The reload after clearing level
        // 5 replaces ArenaLock with the Arena button.
        Data.getPassDataManager().setClear(4, 0, 3);
        LoadingManager.LoadingLevel("Home");
        Run("wait 1");
        Assert.NotNull(HostCommands.Find("UICamera(Clone)/Canvas/ArenaLock"));
        Data.getPassDataManager().setClear(5, 0, 3);
        LoadingManager.LoadingLevel("Home");
        Run("wait 1");
        Assert.NotNull(HostCommands.Find("UICamera(Clone)/Canvas/Arena"));
        Assert.Null(HostCommands.Find("UICamera(Clone)/Canvas/ArenaLock"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void TreasureHuntSendsAnIdleHeroAndPaysItsAwardsWhenItEnds()
    {
        // Unlocking the mage gives the hunt an idle hero. The warrior is absent from the selection
        // because it is in the lineup.
        TactilePlayerData.SetInt("MageisUnlock", 1);
        BootOnHub();
        Click("UICamera(Clone)/Canvas/Treasure");
        Click("TreasureCamera(Clone)/Canvas/PlayerSelect");
        Assert.NotNull(HostCommands.Find("TreasureCamera(Clone)/Canvas/Select/Mage/selected"));
        Assert.Null(HostCommands.Find("TreasureCamera(Clone)/Canvas/Select/Warrior")); // in the lineup
        Click("TreasureCamera(Clone)/Canvas/Select/OK");
        Assert.NotNull(HostCommands.Find("TreasureCamera(Clone)/Canvas/PlayerPosition/Mage"));
        Click("TreasureCamera(Clone)/Canvas/Work");
        // The same TreasureData instance is read again after time passes, so its status changes
        // are seen through it.
        TreasureData hunt = Data.getOtherDataManager().treasureData;
        Assert.Equal(TreasureData.TreasureStatus.Working, hunt.workStatus);
        // The gold this hunt will pay is read at its start. It must later equal both the coins
        // received and the history entry.
        int gold = hunt.getCurrentItem(ItemType.Gold);
        Assert.True(gold > 0);

        // Six hours pass: the hunt started that long ago on the server clock.
        TactilePlayerData.SetInt("treasure_workStartTime", TactilePlayerData.GetInt("treasure_workStartTime") - 6 * 3600);
        // After a short wait the hunt sees the earlier start time and reaches Settlement. Work
        // then opens the Get panel, whose Collect pays out and frees the hero.
        Run("wait 0.5");
        Assert.Equal(TreasureData.TreasureStatus.Settlement, hunt.workStatus);
        Click("TreasureCamera(Clone)/Canvas/Work");
        Click("TreasureCamera(Clone)/Canvas/Get/Collect");
        Assert.Equal(TreasureData.TreasureStatus.Free, hunt.workStatus);
        Assert.Equal(gold, PlayerData.MyCoins);
        Assert.Equal(gold.ToString(), TextAt("TreasureCamera(Clone)/Canvas/History/Gold"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void TreasureCollectShowsOnlyThisHuntsRewards()
    {
        // A finished hunt that found gold, diamonds and two HP potions.
        TactilePlayerData.SetInt("treasure_workStatus", (int)TreasureData.TreasureStatus.Settlement);
        // Each award is stored as a JSON string inside a JSON list. The potions come third, so the
        // Get panel's Item3 shows their count of 2.
        TactilePlayerData.SetString("treasure_currentAwards", JsonConvertor<System.Collections.Generic.List<string>>.Object2Json(
            new System.Collections.Generic.List<string> { ItemData.getItem(ItemType.Gold, 0, 300).toJsonStr(),
                ItemData.getItem(ItemType.Diamond, 0, 4).toJsonStr(), ItemData.getItem(ItemType.Potions, 3001, 2).toJsonStr() }));
        TactilePlayerData.SetInt("MageisUnlock", 1);
        BootOnHub();
        const string hunt = "TreasureCamera(Clone)/Canvas/";
        Click("UICamera(Clone)/Canvas/Treasure");
        Click(hunt + "Work");
        Assert.Equal("2", TextAt(hunt + "Get/Icons/Item3/Num"));
        // Collecting must empty this saved list; otherwise the next hunt's panel would still show
        // Item2 and Item3.
        Click(hunt + "Get/Collect");

        // The level 1 mage's hunt finds gold only.
        Click(hunt + "PlayerSelect");
        Click(hunt + "Select/OK");
        Click(hunt + "Work");
        // The start is moved back six hours, as in the previous test, so the hunt ends.
        TactilePlayerData.SetInt("treasure_workStartTime", TactilePlayerData.GetInt("treasure_workStartTime") - 6 * 3600);
        Run("wait 0.5");
        Click(hunt + "Work");
        // Only the first icon exists, showing this hunt's gold; the earlier potions and diamonds
        // are gone.
        Assert.Equal(Data.getOtherDataManager().treasureData.getCurrentItem(ItemType.Gold).ToString(), TextAt(hunt + "Get/Icons/Item1/Num"));
        Assert.Null(HostCommands.Find(hunt + "Get/Icons/Item2"));
        Assert.Null(HostCommands.Find(hunt + "Get/Icons/Item3"));
        Assert.Empty(EngineLoop.Exceptions);
    }
}
