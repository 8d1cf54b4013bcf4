using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Daily and meta jobs (J43-J51), played from the hub as the start command does.
/// </summary>
public class MetaTests : GameTest
{
    public MetaTests()
    {
        Home.target = JumpHomeTarget.Default;
        Manager.isToCamp = false;
        LoadingManager.fromLevel = null;
        SlashTools.cancelTutorial = false;
    }

    static string Run(string command)
    {
        return HostCommands.Run(command);
    }

    /// <summary>Starts past the tutorial and lets the first server time fetch (2 s after start) finish.</summary>
    static void Boot()
    {
        TactilePlayerData.SetInt("targetLevel", 6);
        Scenes.Boot();
        Run("wait 3");
    }

    static T Find<T>(string path) where T : Component
    {
        GameObject go = HostCommands.Find(path);
        return go == null ? null : go.GetComponent<T>();
    }

    const string Daily = "TipCamera(Clone)/Canvas/DailyReward/Group";

    [Fact]
    public void J43_DailyRewardIsClaimedOncePerServerDay()
    {
        Boot();
        Assert.StartsWith("clicked", Run("click UICamera(Clone)/Canvas/DailyReward"));
        Assert.StartsWith("clicked", Run("click " + Daily + "/Reward"));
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

    const string Row = "MissionCamera(Clone)/Canvas/Content/Mission(Clone)";

    [Fact]
    public void J44_MissionIsClaimedThenGoToOpensItsScreen()
    {
        Boot();
        PlayerData.SaveCoins(1000);
        PlayerData.SaveCoins(0, 1000, GoldCost.UNKNOWN, null); // spending completes "Spend gold"
        Run("click UICamera(Clone)/Canvas/Mission");
        Run("wait 0.1");
        // Claimable missions come first.
        Assert.Equal("Spend gold", Find<Text>(Row + "/Desc").text);
        Assert.StartsWith("clicked", Run("click " + Row + "/Receive"));
        Assert.Equal(200, PlayerData.MyCoins);
        Assert.Equal(5, PlayerData.MyDiamonds);
        Assert.Equal((int)TaskStatus.HasReceive, PlayerData.getMissionStatusByType(TaskType.Cost_Gold));
        Assert.NotNull(HostCommands.Find(Row + "/Received"));
        Assert.StartsWith("no active object", Run("click " + Row + "/Receive"));
        Assert.Equal(200, PlayerData.MyCoins);

        Run("click MissionCamera(Clone)/Canvas/Close");
        Run("wait 0.1");
        Assert.Null(HostCommands.Find("MissionCamera(Clone)"));
        Run("click UICamera(Clone)/Canvas/Mission");
        Run("wait 0.1");
        Assert.Equal("0/1", Find<Text>(Row + "/Progress").text);
        Assert.StartsWith("clicked", Run("click " + Row + "/Goto")); // "Upgrade a skill"
        Run("wait 0.1");
        Assert.Null(HostCommands.Find("MissionCamera(Clone)"));
        Assert.Null(HostCommands.Find("UICamera(Clone)"));
        Assert.NotNull(HostCommands.Find("PlayerInfoCamera(Clone)/Canvas/CharacterSkill"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    const string Pets = "PetCamera(Clone)/Canvas";

    [Fact]
    public void J45_PetScreenOpensAtTeamLevelSixAndAsksBeforeARelease()
    {
        Boot();
        Run("click UICamera(Clone)/Canvas/Pet");
        Assert.Equal("队伍等级达到6级开启", Find<Text>("UICamera(Clone)/Canvas/ButtonTips/Group").text);
        Assert.Null(HostCommands.Find("PetCamera(Clone)"));

        TeamLevelManager.SetTeamLevel(6); // as a hero's level-up does
        Assert.StartsWith("clicked", Run("click UICamera(Clone)/Canvas/Pet"));
        Run("wait 0.1");
        Assert.NotNull(HostCommands.Find(Pets + "/PetsGroup/Slot1/Lock")); // no pet recruited
        Assert.StartsWith("clicked", Run("click " + Pets + "/PetsGroup/Slot1/Delete"));
        Assert.NotNull(HostCommands.Find(Pets + "/PetDeleteGroup/Group/OK"));
        Assert.Null(HostCommands.Find("PetCamera(Clone)/Pets"));
        Run("click " + Pets + "/PetDeleteGroup/Group/Cancel");
        Assert.Null(HostCommands.Find(Pets + "/PetDeleteGroup/Group"));
        Assert.NotNull(HostCommands.Find("PetCamera(Clone)/Pets"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    const string Setting = "BattleUICamera(Clone)/Canvas/SettingGroup/Group";

    [Fact]
    public void J47_SettingsChangeHeadNameAndVolume()
    {
        Boot();
        LoadingManager.LoadingLevel("Level");
        Run("wait 1");
        Run("click BattleUICamera(Clone)/Canvas/Option");
        Assert.StartsWith("clicked", Run("click " + Setting + "/Head"));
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
        Assert.Equal("Hero", Find<Text>(Setting + "/Name").text);

        Find<Slider>(Setting + "/Music").value = 0.25f; // dragged
        Assert.Equal(0.25f, TactilePlayerData.GetFloat("MusicVolume", 1f));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J48_RankShowsTheReportedPowerAfterAHeroChanges()
    {
        Boot();
        Assert.True(CombatPowerManager.GetCombatPower() > 0);
        Assert.Equal(CombatPowerManager.GetCombatPower(), MyGameCenter.fightingCapacity);
        Assert.StartsWith("clicked", Run("click UICamera(Clone)/Canvas/Rank"));
        Assert.Equal("main_ui_head_warrior", Find<Image>("RankCamera(Clone)/Canvas/Head").sprite.name);

        int before = CombatPowerManager.GetCombatPower();
        TactilePlayerData.SetInt("Warriorstr", 10); // a spent stat point
        HostCommands.Find("PlayerSelectCamera(Clone)/PlayerCreator/Warrior").GetComponent<Players>().player.RefreshData();
        Assert.Equal((before + 10).ToString(), Find<Text>("RankCamera(Clone)/Canvas/Power").text);
        Assert.Equal(before + 10, MyGameCenter.fightingCapacity);
        Assert.StartsWith("clicked", Run("click RankCamera(Clone)/Canvas/Leaderboard"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J51_ServerTimeIsFetchedAgainOnceTheNetworkIsBack()
    {
        Run("network off");
        Boot();
        ServerTimeData clock = DataRead.getInstance().getOtherDataManager().timeData;
        Assert.False(clock.isGetSeverTime);
        Run("click UICamera(Clone)/Canvas/DailyReward"); // needs server time
        Assert.Null(HostCommands.Find(Daily));

        Run("network on");
        Run("wait 5"); // retried after 120 idle frames
        Assert.True(clock.isGetSeverTime);
        Run("click UICamera(Clone)/Canvas/DailyReward");
        Assert.NotNull(HostCommands.Find(Daily + "/Reward"));
        Assert.Empty(EngineLoop.Exceptions);
    }
}
