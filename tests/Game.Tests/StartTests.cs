/*
 * Tests drive the game through host text commands ("show", "click", "wait", "network off") and
 * path-based clicks, then check the loaded scene, objects found by path, time values and the
 * engine's exception list. Most tests boot, enter a battle through GameTest helpers, trigger a UI
 * flow and run "wait 1" so the scene switch completes before asserting. Every test ends by
 * requiring EngineLoop.Exceptions to be empty.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The start. Each test boots the "Start" scene as the host does and plays through the
/// host's commands.
/// </summary>
public class StartTests : GameTest
{
    [Fact]
    public void StartShowsHeroesCoinsAndDiamonds()
    {
        // Saved values are set before Boot, so the top bar must show them quoted after its path,
        // e.g. Coins  "150".
        TactilePlayerData.SetInt("MyCoins", 150);
        TactilePlayerData.SetInt("MyDiamonds", 7);
        Boot(2);
        string screen = Run("show");
        Assert.Equal("Home", Application.loadedLevelName);
        foreach (string hero in new[] { "Warrior", "Mage", "Archer", "Assassin" })
            Assert.Contains("PlayerSelectCamera(Clone)/PlayerCreator/" + hero + "\n", screen);
        Assert.Contains("TopBarCamera(Clone)/Canvas/Coins  \"150\"", screen);
        Assert.Contains("TopBarCamera(Clone)/Canvas/Diamonds  \"7\"", screen);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void LostBattleJumpsToTheHeroEquipment()
    {
        Boot();
        EnterBattle();
        LoseBattle();
        Click("BattleUICamera(Clone)/Canvas/Victroy/FailGround/Equip");
        Run("wait 1");
        Assert.Equal("Home", Application.loadedLevelName);
        // The lost-battle Equip button must open the equipment page alone, with no skill page and
        // no hero selection.
        Assert.NotNull(HostCommands.Find("PlayerInfoCamera(Clone)/Canvas/CharacterEquip"));
        Assert.Null(HostCommands.Find("PlayerInfoCamera(Clone)/Canvas/CharacterSkill"));
        Assert.Null(HostCommands.Find("PlayerSelectCamera(Clone)"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void SettingsRestartTheBattleThenLeaveIt()
    {
        Boot();
        EnterBattle();
        // This reference is kept so that after the restart it compares equal to null while a new
        // HUD is found, proving the HUD was rebuilt.
        GameObject hud = HostCommands.Find("BattleUICamera(Clone)");
        Run("click BattleUICamera(Clone)/Canvas/Option");
        Click("BattleUICamera(Clone)/Canvas/SettingGroup/Group/Restart");
        Run("wait 1");
        Assert.Equal("Level", Application.loadedLevelName);
        Assert.True(hud == null && HostCommands.Find("BattleUICamera(Clone)") != null);
        Assert.Null(HostCommands.Find("BattleUICamera(Clone)/Canvas/SettingGroup/Group"));
        Run("click BattleUICamera(Clone)/Canvas/Option");
        Click("BattleUICamera(Clone)/Canvas/SettingGroup/Group/Menu");
        Run("wait 1");
        Assert.Equal("Home", Application.loadedLevelName);
        // fromLevel records the scene that was left.
        Assert.Equal("Level", LoadingManager.fromLevel);
        Assert.NotNull(HostCommands.Find("LevelCamera(Clone)"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void LeavingAPausedBattleRunsTheMapAtNormalSpeed()
    {
        Boot();
        EnterBattle();
        Click("Level/UiManager/Pause");
        Assert.Equal(0f, Time.timeScale);
        Run("click BattleUICamera(Clone)/Canvas/Option");
        Click("BattleUICamera(Clone)/Canvas/SettingGroup/Group/Menu");
        Run("wait 1");
        Assert.Equal("Home", Application.loadedLevelName);
        // With a time scale of 0, Time.time would not move; here it must advance about 1 over
        // "wait 1", rounded to one decimal place.
        float before = Time.time;
        Run("wait 1");
        Assert.Equal(1f, Time.time - before, 1);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void NoNetworkDialogRestartsTheGame()
    {
        Boot();
        EnterBattle();
        // After the reboot this old controller must be destroyed, and the single remaining one
        // must be the new Instance.
        UIController first = UIController.Instance;
        Run("click BattleUICamera(Clone)/Canvas/Option");
        Run("click BattleUICamera(Clone)/Canvas/SettingGroup/Group/Name");
        // The network is cut before OK, so confirming the name shows the no-network dialog.
        Run("network off");
        Run("click BattleUICamera(Clone)/Canvas/SettingGroup/Group/ChangeName/OK");
        Assert.Contains("NotNetDialog  \"No network connection\"", Run("show"));
        Click("SmallTipCamera(Clone)/Canvas/NetLoading/Group/NotNetDialog/Close");
        Run("wait 1");
        Assert.Equal("Home", Application.loadedLevelName);
        Assert.Equal("Start", LoadingManager.fromLevel);
        UIController controller = Assert.Single(Object.FindObjectsOfType<UIController>());
        Assert.True(first == null && UIController.Instance == controller);
        Assert.NotNull(HostCommands.Find("PlayerSelectCamera(Clone)/PlayerCreator/Warrior"));
        Assert.Empty(EngineLoop.Exceptions);
    }
}
