/*
 * Exercises the daily and meta screens: daily reward, sign-in at launch, missions, pets, settings,
 * rank and server time. Each starts from a booted hub and is driven through host commands or by
 * setting component values directly. Tests that need a particular save seed it through
 * TactilePlayerData before Boot and read results back through PlayerData or TactilePlayerData.
 * HostCommands.Find returning null is how the tests check that a panel or button is gone. Every
 * test ends by asserting that EngineLoop recorded no exceptions.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Daily and meta screens, played from the hub as the start command does.
/// </summary>
public class MetaTests : GameTest
{
    const string Daily = "TipCamera(Clone)/Canvas/DailyReward/Group";

    [Fact]
    public void DailyRewardIsClaimedOncePerServerDay()
    {
        BootOnHub();
        Click("UICamera(Clone)/Canvas/DailyReward");
        // The first claim pays 500 coins, sets DailyID to 1, marks today as done, shows Day1 as
        // taken and removes the Reward button. Close followed by a wait of 1 removes the panel.
        Click(Daily + "/Reward");
        Assert.Equal(500, PlayerData.MyCoins); // day 1 of the sign table
        Assert.Equal(1, TactilePlayerData.GetInt("DailyID"));
        Assert.True(DailyRewardManager.HasDailyRewardFinidhed());
        Assert.NotNull(HostCommands.Find(Daily + "/Day1/getIcon"));
        Assert.Null(HostCommands.Find(Daily + "/Reward"));
        Run("click " + Daily + "/Close");
        Run("wait 1");
        Assert.Null(HostCommands.Find(Daily));

        Run("click UICamera(Clone)/Canvas/DailyReward"); // same day: nothing more to claim
        Assert.Null(HostCommands.Find(Daily + "/Reward"));
        Assert.Equal(500, PlayerData.MyCoins);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void SignInPanelOpensAtLaunchOnANewServerDay()
    {
        // Dates the last claim to yesterday in the "yyyy-MM-dd HH:mm:ss" format, so Boot opens the
        // sign-in panel with its Reward button.
        TactilePlayerData.SetString("DailyLastDate", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss"));
        Boot();
        Assert.NotNull(HostCommands.Find(Daily + "/Reward"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    const string Row = "MissionCamera(Clone)/Canvas/Content/Mission(Clone)";

    [Fact]
    public void MissionIsClaimedThenGoToOpensItsScreen()
    {
        BootOnHub();
        PlayerData.SaveCoins(1000);
        PlayerData.SaveCoins(0, 1000, GoldCost.UNKNOWN, null); // spending completes "Spend gold"
        Run("click UICamera(Clone)/Canvas/Mission");
        Run("wait 0.1");
        // Claimable missions come first.
        Assert.Equal("Spend gold", TextAt(Row + "/Desc"));
        // After the claim, coins read 200, diamonds 5 and the mission's status is HasReceive, with
        // a Received marker shown.
        Click(Row + "/Receive");
        Assert.Equal(200, PlayerData.MyCoins);
        Assert.Equal(5, PlayerData.MyDiamonds);
        Assert.Equal((int)TaskStatus.HasReceive, PlayerData.getMissionStatusByType(TaskType.Cost_Gold));
        Assert.NotNull(HostCommands.Find(Row + "/Received"));
        // The Receive button is gone, so a second click finds no active object and coins stay at
        // 200.
        Assert.StartsWith("no active object", Run("click " + Row + "/Receive"));
        Assert.Equal(200, PlayerData.MyCoins);

        Run("click MissionCamera(Clone)/Canvas/Close");
        Run("wait 0.1");
        Assert.Null(HostCommands.Find("MissionCamera(Clone)"));
        Run("click UICamera(Clone)/Canvas/Mission");
        Run("wait 0.1");
        // On reopening, the list's first row is the skill-upgrade mission at 0/1. Goto closes both
        // the mission and hub cameras and opens the character skill screen.
        Assert.Equal("0/1", TextAt(Row + "/Progress"));
        Click(Row + "/Goto"); // "Upgrade a skill"
        Run("wait 0.1");
        Assert.Null(HostCommands.Find("MissionCamera(Clone)"));
        Assert.Null(HostCommands.Find("UICamera(Clone)"));
        Assert.NotNull(HostCommands.Find("PlayerInfoCamera(Clone)/Canvas/CharacterSkill"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    const string Pets = "PetCamera(Clone)/Canvas";

    [Fact]
    public void PetScreenOpensAtTeamLevelSixWithEmptySlotsLocked()
    {
        BootOnHub();
        Run("click UICamera(Clone)/Canvas/Pet");
        // Below team level 6, Pet only shows the unlock tip and opens no pet camera.
        Assert.Equal("队伍等级达到6级开启", TextAt("UICamera(Clone)/Canvas/ButtonTips/Group"));
        Assert.Null(HostCommands.Find("PetCamera(Clone)"));

        TeamLevelManager.SetTeamLevel(6); // as a hero's level-up does
        Click("UICamera(Clone)/Canvas/Pet");
        Run("wait 0.1");
        // Slot1 shows its Lock and has no Delete, since no pet has been recruited.
        Assert.NotNull(HostCommands.Find(Pets + "/PetsGroup/Slot1/Lock")); // no pet recruited
        Assert.Null(HostCommands.Find(Pets + "/PetsGroup/Slot1/Delete"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    const string Setting = "BattleUICamera(Clone)/Canvas/SettingGroup/Group";

    [Fact]
    public void SettingsChangeHeadNameAndVolume()
    {
        BootOnHub();
        EnterBattle();
        Run("click BattleUICamera(Clone)/Canvas/Option");
        // Choosing Archer moves the Light from Warrior to Archer. OK saves "archer", sets the head
        // image to Archer_head and closes ChangeHead.
        Click(Setting + "/Head");
        Run("click " + Setting + "/ChangeHead/Archer");
        Assert.NotNull(HostCommands.Find(Setting + "/ChangeHead/Archer/Light"));
        Assert.Null(HostCommands.Find(Setting + "/ChangeHead/Warrior/Light"));
        Run("click " + Setting + "/ChangeHead/OK");
        Assert.Equal("archer", PlayerData.getPlayerHead());
        Assert.Equal("Archer_head", Find<Image>(Setting + "/Head").sprite.name);
        Assert.Null(HostCommands.Find(Setting + "/ChangeHead"));

        Run("click " + Setting + "/Name");
        Find<Text>(Setting + "/ChangeName/Input/Text").text = "Hero"; // typed
        Run("click " + Setting + "/ChangeName/OK");
        Assert.Equal("Hero", PlayerData.user.name);
        // OK saves the typed name to the user and also updates the Name label.
        Assert.Equal("Hero", TextAt(Setting + "/Name"));

        Find<Slider>(Setting + "/Music").value = 0.25f; // dragged
        // Setting the slider's value alone, without the host's slide command, is enough to save
        // MusicVolume.
        Assert.Equal(0.25f, TactilePlayerData.GetFloat("MusicVolume", 1f));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void RankShowsTheReportedPowerAfterAHeroChanges()
    {
        BootOnHub();
        // At boot the combat power is positive and already equals the reported fightingCapacity.
        Assert.True(CombatPowerManager.GetCombatPower() > 0);
        Assert.Equal(CombatPowerManager.GetCombatPower(), MyGameCenter.fightingCapacity);
        Click("UICamera(Clone)/Canvas/Rank");
        Assert.Equal("main_ui_head_warrior", Find<Image>("RankCamera(Clone)/Canvas/Head").sprite.name);

        int before = CombatPowerManager.GetCombatPower();
        // Writing Warriorstr 10 and refreshing the Warrior on the select screen is expected to
        // raise power by exactly 10. Both the open rank label and fightingCapacity follow without
        // reopening.
        TactilePlayerData.SetInt("Warriorstr", 10); // a spent stat point
        HostCommands.Find("PlayerSelectCamera(Clone)/PlayerCreator/Warrior").GetComponent<Players>().player.RefreshData();
        Assert.Equal((before + 10).ToString(), TextAt("RankCamera(Clone)/Canvas/Power"));
        Assert.Equal(before + 10, MyGameCenter.fightingCapacity);
        Click("RankCamera(Clone)/Canvas/Leaderboard");
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void RankShowsPowerAndTeamLevelAsItOpens()
    {
        TactilePlayerData.SetInt("Warriorlv", 5); // level 6
        Boot();
        Click("UICamera(Clone)/Canvas/Rank");
        Assert.Equal(CombatPowerManager.GetCombatPower().ToString(), TextAt("RankCamera(Clone)/Canvas/Power"));
        // A stored Warriorlv of 5 shows as team level 6, one above the stored value.
        Assert.Equal("6", TextAt("RankCamera(Clone)/Canvas/TeamLevel"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ServerTimeIsFetchedAgainOnceTheNetworkIsBack()
    {
        // With the network off at boot no server time is fetched, and the daily reward panel
        // refuses to open because it needs one.
        Run("network off");
        BootOnHub();
        ServerTimeData clock = Data.getOtherDataManager().timeData;
        Assert.False(clock.isGetSeverTime);
        Run("click UICamera(Clone)/Canvas/DailyReward"); // needs server time
        Assert.Null(HostCommands.Find(Daily));

        Run("network on");
        Run("wait 5"); // retried after 120 idle frames
        // Once fetched, the clock is within 5 seconds of local time, and the daily reward panel
        // opens with its Reward button.
        Assert.True(clock.isGetSeverTime);
        Assert.InRange(Math.Abs((clock.getTime() - DateTime.Now).TotalSeconds), 0, 5);
        Run("click UICamera(Clone)/Canvas/DailyReward");
        Assert.NotNull(HostCommands.Find(Daily + "/Reward"));
        Assert.Empty(EngineLoop.Exceptions);
    }
}
