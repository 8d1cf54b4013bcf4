/*
 * Plays the campaign map end to end through host commands. It covers booting a save at a chosen
 * progress, opening the map, picking levels, fighting, sweeping, buying energy, opening box levels
 * and route chests, and switching difficulty. OpenMap writes the cleared stars before Boot. From
 * level 6 on it reaches the map through the hub's Level button; below that it clicks nothing.
 * Assertions read show lines made of a path, a sprite, quoted text and a bracketed button state
 * such as "not interactable". EngineLoop.Reset is called between boots within one test so that a
 * second save can be opened.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The campaign map (LevelCamera) and the first-run tutorial into level 1, played from the
/// start through the host's commands.
/// </summary>
public class MapTests : GameTest
{
    const string Map = "LevelCamera(Clone)/Canvas/";
    /// <summary>
    /// Path of the level info panel opened by picking a level; Name, Energy, Stars, Rewards, Fight
    /// and FastFight sit under it.
    /// </summary>
    const string Info = Map + "LevelInfos/Info/";

    /// <summary>
    /// Starts a save that has reached targetLevel with levels 1, 2, ... cleared at the given stars
    /// (difficulty 0), then opens the map from the hub's Level button when past the tutorial.
    /// </summary>
    static void OpenMap(int targetLevel, params int[] stars)
    {
        // Entry i clears level i + 1 at difficulty 0 with stars[i]. For example, OpenMap(7, 3, 3,
        // 2) clears levels 1 and 2 at three stars and level 3 at two.
        for (int i = 0; i < stars.Length; i++) Data.getPassDataManager().setClear(i + 1, 0, stars[i]);
        Boot(targetLevel);
        // Once past the tutorial the game boots onto the hub, so the Level button is clicked. The
        // 0.5 wait lets the map open either way.
        if (targetLevel >= 6) Click("UICamera(Clone)/Canvas/Level");
        Run("wait 0.5");
    }

    [Fact]
    public void FreshSaveIsLedFromHomeIntoLevel1()
    {
        // Boots a fresh save with no seeded progress and waits 1 before reading the screen.
        Scenes.Boot();
        Run("wait 1");
        string screen = Run("show");
        Assert.Equal("Home", Application.loadedLevelName);
        // The tutorial shows a hand on the start-level-1 tip, a guide background at full scale and
        // no Back button, and level 2 refuses clicks.
        Assert.Contains("TipCamera(Clone)/Canvas/Tips/Home/StartLevel1  sprite hand", screen);
        Assert.Equal(Vector3.one, HostCommands.Find("TipCamera(Clone)/Canvas/GuideBackGround").transform.localScale);
        Assert.Null(HostCommands.Find(Map + "Back"));
        Assert.StartsWith("button not interactable", Run("click " + Map + "Map/2"));

        Click(Map + "Map/1");
        screen = Run("show");
        // Picking level 1 clears the hand and shows the info panel without FastFight.
        Assert.DoesNotContain("StartLevel1  sprite hand", screen);
        Assert.Contains(Info + "Name  \"Level 1\"", screen);
        Assert.Null(HostCommands.Find(Info + "FastFight"));
        // During the tutorial, Back leaves the info panel open, so Fight is still there to click.
        Run("click " + Info + "Back");
        Assert.NotNull(HostCommands.Find(Info + "Fight"));

        Run("click " + Info + "Fight");
        Run("wait 1");
        Assert.Equal("Level", Application.loadedLevelName);
        Assert.Equal(1, Manager.levelId);
        Assert.NotNull(HostCommands.Find("Level/PlayerCreator/PlayerCreator1/Warrior"));
        // Entering level 1 loads "Level" with levelId 1 and the Warrior placed, leaving 95 energy.
        Assert.Equal(95, PlayerData.GetMyEnergy());
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ModeHelpShowsOverTheHubUntilClosed()
    {
        // Boot(7) puts the save past the tutorial, onto the hub. The help opens in the small tip
        // camera showing only the Infinity help, and Close removes it.
        Boot(7);
        Run("click UICamera(Clone)/Canvas/Infinity");
        Click("UICamera(Clone)/Canvas/InfinityBattle/Group/Help");
        Assert.Contains("SmallTipCamera(Clone)/Canvas/HelpTips/InfinityHelp  \"Infinity battle help\"", Run("show"));
        Assert.Null(HostCommands.Find("SmallTipCamera(Clone)/Canvas/HelpTips/XunbaoHelp"));
        Click("SmallTipCamera(Clone)/Canvas/HelpTips/InfinityHelp/Close");
        Assert.Null(HostCommands.Find("SmallTipCamera(Clone)/Canvas/HelpTips/InfinityHelp"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void PickingALevelShowsItsNameStarsCostAndRewards()
    {
        // Level 3 has two stars, and only levels up to 7 are reached, so level 8 refuses clicks.
        // The hub camera is gone while the map is open.
        OpenMap(7, 3, 3, 2, 3, 3, 3);
        Assert.Null(HostCommands.Find("UICamera(Clone)"));
        Assert.StartsWith("button not interactable", Run("click " + Map + "Map/8"));

        Click(Map + "Map/3");
        string screen = Run("show");
        // The two-star level shows Stars/2 but not Stars/3 and costs "- 5" energy. The trailing
        // newline makes each reward icon's sprite name match exactly.
        Assert.Contains(Info + "Name  \"Level 3\"", screen);
        Assert.Contains(Info + "Energy  \"- 5\"", screen);
        Assert.Contains(Info + "Stars/2", screen);
        Assert.DoesNotContain(Info + "Stars/3", screen);
        foreach (string icon in new[] { "Equip1401", "Equip1002", "Equip1102" })
            Assert.Contains("/icon  sprite " + icon + "\n", screen);
        // FastFight refuses the click because level 3 has two stars, and its tip is shown instead.
        Assert.StartsWith("button not interactable", Run("click " + Info + "FastFight"));
        Assert.Contains(Info + "FastFightTip", screen);

        // Back first closes the info panel, and a second Back closes the map and returns to the
        // hub's Level button.
        Run("click " + Info + "Back");
        Assert.Null(HostCommands.Find(Info));
        Run("click " + Map + "Back");
        Assert.Null(HostCommands.Find("LevelCamera(Clone)"));
        Assert.NotNull(HostCommands.Find("UICamera(Clone)/Canvas/Level"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void PressingARewardIconShowsItsItem()
    {
        OpenMap(7, 3, 3);
        Click(Map + "Map/3");
        // press holds the icon; after 0.2 the EquipTip shows the item. release drops it, and a
        // second release reports that nothing is held.
        Assert.StartsWith("holding", Run("press " + Info + "Rewards/Equip1002"));
        Run("wait 0.2");
        Assert.Contains(Info + "Rewards/EquipTip/Name  \"Equip 1002\"", Run("show"));
        Assert.StartsWith("released", Run("release"));
        Assert.DoesNotContain("EquipTip", Run("show"));
        Assert.Equal("nothing is held", Run("release"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void FightSpendsTheLevelsEnergyAndEntersTheBattle()
    {
        // Level 4 is entered with 94 energy left and exactly one Enemys in the scene.
        OpenMap(7, 3, 3, 3, 3, 3, 3);
        Run("click " + Map + "Map/4");
        Run("click " + Info + "Fight");
        Run("wait 1");
        Assert.Equal("Level", Application.loadedLevelName);
        Assert.Equal(4, Manager.levelId);
        Assert.Equal(94, PlayerData.GetMyEnergy());
        Assert.Single(Object.FindObjectsOfType<Enemys>());
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void TooLittleEnergyOffersARefillBoughtWithDiamonds()
    {
        // The save starts with 4 energy and 70 diamonds, too little energy to fight level 2, so
        // Fight stays on "Home" and opens the refill dialog with 5 refills left at a price of 50.
        TactilePlayerData.SetInt("energyValue", 4);
        TactilePlayerData.SetInt("MyDiamonds", 70);
        OpenMap(7, 3, 3, 3, 3, 3, 3);
        Run("click " + Map + "Map/2");
        Run("click " + Info + "Fight");
        Run("wait 0.5");
        Assert.Equal("Home", Application.loadedLevelName);
        string screen = Run("show");
        Assert.Contains(Map + "AddEnergyGroup/Group/Times  \"今日可用恢复次数：5\"", screen);
        Assert.Contains(Map + "AddEnergyGroup/Group/Price  \"是否花费50钻石回复体力\"", screen);

        // Buy sets energy to 100 and diamonds to 70 − 50 = 20, takes the refills from 5 to 4 and
        // closes the dialog.
        Run("click " + Map + "AddEnergyGroup/Group/Buy");
        Assert.Equal(100, PlayerData.GetMyEnergy());
        Assert.Equal(20, PlayerData.MyDiamonds);
        Assert.Equal(4, PlayerData.EnergyRecoverTimes.GetTimes());
        Assert.Null(HostCommands.Find(Map + "AddEnergyGroup/Group"));

        // The next refill costs 100: too dear, so nothing is taken.
        TactilePlayerData.SetInt("energyValue", 0);
        // The dialog now asks 100. With 20 diamonds, Buy leaves energy at 0, diamonds at 20 and
        // refills at 4.
        Run("click " + Info + "Fight");
        Assert.Contains("Price  \"是否花费100钻石回复体力\"", Run("show"));
        Run("click " + Map + "AddEnergyGroup/Group/Buy");
        Assert.Equal(0, PlayerData.GetMyEnergy());
        Assert.Equal(20, PlayerData.MyDiamonds);
        Assert.Equal(4, PlayerData.EnergyRecoverTimes.GetTimes());
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void SweepingAThreeStarLevelPaysItsCoinsAndExperience()
    {
        // All six levels are cleared at three stars, so level 1 can be swept. Coins are read
        // before the sweep to measure its payout.
        OpenMap(7, 3, 3, 3, 3, 3, 3);
        int coins = PlayerData.MyCoins;
        Run("click " + Map + "Map/1");
        Click(Info + "FastFight");
        Run("wait 0.5");
        Assert.Equal("Home", Application.loadedLevelName);
        // 30 exp (three wolves) lift the lone Warrior one level, and the team level-up adds 30
        // energy to the 95 left after the cost.
        Assert.Equal(1, PlayerProptery.GetInt(Characters.Warrior, PlayerKeyType.lv));
        Assert.Equal(125, PlayerData.GetMyEnergy());
        Assert.True(Manager.coins > 0);
        // Coins rise by exactly Manager.coins, the same figure the sweep panel shows as "+" gold
        // next to "+30" exp.
        Assert.Equal(coins + Manager.coins, PlayerData.MyCoins);
        Assert.Equal(30, Manager.exp);
        string screen = Run("show");
        Assert.Contains(Map + "LevelInfos/FastBattle/Gold  \"+" + Manager.coins + "\"", screen);
        Assert.Contains(Map + "LevelInfos/FastBattle/Exp  \"+30\"", screen);
        // Close removes the sweep panel.
        Run("click " + Map + "LevelInfos/FastBattle/Close");
        Assert.Null(HostCommands.Find(Map + "LevelInfos/FastBattle"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void OpeningTheBoxLevelGrantsItsGiftAndClearsIt()
    {
        // With five levels cleared, level 6 is reached and drawn as a closed box (pass_Arena) that
        // takes clicks.
        OpenMap(6, 3, 3, 3, 3, 3);
        int coins = PlayerData.MyCoins;
        Assert.Contains(Map + "Map/6  sprite pass_Arena  [button]", Run("show"));
        Click(Map + "Map/6");
        // Opening the box pays 1000 coins and 2 HP potions, marks level 6 at three stars and
        // starts three reward animations. The box then turns to pass_Arena_open and stops taking
        // clicks.
        Assert.Equal(coins + 1000, PlayerData.MyCoins);
        Assert.Equal(2, PotionManager.GetPotionCount(PotionType.HpPotion));
        Assert.Equal(3, Data.getPassDataManager().getLevelStar(6, 0));
        Assert.Equal(3, Object.FindObjectsOfType<ChestRewardAnimation>().Length);
        Assert.Contains(Map + "Map/6  sprite pass_Arena_open  [button, not interactable]", Run("show"));
        // After 3 of waiting, all the reward animations are gone.
        Run("wait 3");
        Assert.Empty(Object.FindObjectsOfType<ChestRewardAnimation>());
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void RouteChestOpensOnceItsLevelIsClearedAndStaysOpen()
    {
        // The chest follows level 3.
        OpenMap(7, 3, 3);
        // With only levels 1 and 2 cleared, the chest is closed and refuses clicks.
        Assert.Contains(Map + "Map/Chest1  sprite SmallChest  [button, not interactable]", Run("show"));
        // Resets before booting again with level 3 also cleared, after which the chest takes
        // clicks.
        EngineLoop.Reset();
        OpenMap(7, 3, 3, 3);
        Assert.Contains(Map + "Map/Chest1  sprite SmallChest  [button]", Run("show"));
        Click(Map + "Map/Chest1");
        // Opening the chest sets Chest10 to 1 and shows SmallChestOpen, no longer interactable.
        Assert.Equal(1, TactilePlayerData.GetInt("Chest10"));
        Assert.Contains(Map + "Map/Chest1  sprite SmallChestOpen  [button, not interactable]", Run("show"));

        // Booting after a reset with no stars seeded still shows the chest open, so the opened
        // state outlasts the reboot.
        EngineLoop.Reset();
        OpenMap(7);
        Assert.Contains(Map + "Map/Chest1  sprite SmallChestOpen  [button, not interactable]", Run("show"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void HardDifficultyOpensAtTeamLevel20AndGivesTheMapItsOwnProgress()
    {
        // Warriorlv 19 shows as team level 20. Chest10 is set to 1 as if the normal-difficulty
        // chest were already opened.
        TactilePlayerData.SetInt("Warriorlv", 19);
        TactilePlayerData.SetInt("Chest10", 1);
        OpenMap(7, 3, 3, 3, 3, 3, 3);
        Run("click " + Map + "Difficulty");
        Run("wait 0.5");
        Assert.Contains(Map + "DifficultySelector/Group/TeamLevel  \"队伍等级 20\"", Run("show"));
        Assert.Null(HostCommands.Find(Map + "DifficultySelector/Group/Hard1/Lock"));
        // Hard1 has no Lock and opens, while Hard2 still refuses clicks.
        Assert.StartsWith("button not interactable", Run("click " + Map + "DifficultySelector/Group/Hard2"));

        Click(Map + "DifficultySelector/Group/Hard1");
        Run("wait 0.5");
        // Choosing Hard1 sets difficultyLevel to 1 and closes the selector. The map then shows
        // only level 1 open, level 2 locked and the chest closed despite Chest10. The hard map
        // keeps its own progress.
        Assert.Equal(1, Manager.difficultyLevel);
        string screen = Run("show");
        Assert.DoesNotContain("DifficultySelector/Group", screen);
        Assert.Contains(Map + "Map/1  sprite pass_Normal  [button]", screen);
        Assert.Contains(Map + "Map/2  sprite pass_Normal_locked  [button, not interactable]", screen);
        Assert.Contains(Map + "Map/Chest1  sprite SmallChest  [button, not interactable]", screen);
        Assert.Empty(EngineLoop.Exceptions);
    }
}
