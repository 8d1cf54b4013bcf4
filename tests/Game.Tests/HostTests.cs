/*
 * Plays the game through the host's text commands (show, click, slide, type, drag, wait), after
 * BootOnHub and often EnterBattle, and asserts on the strings those commands return and on the
 * saved data they change. Each line of show output is matched as a path, two spaces, then a kind
 * and a value, so the assertions depend on that exact layout, including trailing newlines.
 * Refusals come back as messages such as "not on the screen" or "not a slider" rather than as
 * exceptions, and tests check that a refused command left the scene or the save unchanged.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The start command shows and takes what a touch screen does.
/// </summary>
public class HostTests : GameTest
{
    /// <summary>
    /// Path of the Warrior in the first player slot of the battle scene; the bar and drag paths
    /// below are built under it.
    /// </summary>
    const string Hero = "Level/PlayerCreator/PlayerCreator1/Warrior";
    /// <summary>
    /// Settings group under the battle UI camera; the Music slider and the Name and ChangeName
    /// controls sit under it.
    /// </summary>
    const string Setting = "BattleUICamera(Clone)/Canvas/SettingGroup/Group";

    /// <summary>
    /// Advances the game by "wait 0.1" at most 100 times, stopping early once the condition holds.
    /// It then asserts the condition, so a condition that never comes true fails the test instead
    /// of looping forever.
    /// </summary>
    static void WaitUntil(Func<bool> condition)
    {
        for (int i = 0; i < 100 && !condition(); i++) Run("wait 0.1");
        Assert.True(condition());
    }

    [Fact]
    public void ShowPrintsTheFillOfABarThatIsNotFull()
    {
        BootOnHub();
        EnterBattle();
        string screen = Run("show");
        // The Sp bar's front line carries "fill 0", while the Hp bar's front line ends right after
        // its sprite. The fill is expected only on a bar that is not full.
        Assert.Contains(Hero + "/SwitchGroup/SpSlider/Front  sprite SpFront  fill 0\n", screen);
        Assert.Contains(Hero + "/SwitchGroup/HpSlider/Front  sprite HpFront\n", screen);
    }

    [Fact]
    public void SlideAndTypeSetTheSoundAndTheNameThroughTheControls()
    {
        BootOnHub();
        EnterBattle();
        Click("BattleUICamera(Clone)/Canvas/Option");
        // slide answers with the path and value it set, and the value reaches the MusicVolume
        // setting, read back here with a default of 1.
        Assert.Equal("slid " + Setting + "/Music to 0.3", Run("slide " + Setting + "/Music 0.3"));
        Assert.Equal(0.3f, TactilePlayerData.GetFloat("MusicVolume", 1f));
        Assert.Contains(Setting + "/Music  slider 0.3\n", Run("show"));
        // Sliding an object that has no slider gives an error string naming the path, not an
        // exception.
        Assert.Equal("not a slider: " + Setting + "/Name", Run("slide " + Setting + "/Name 0.5"));

        Click(Setting + "/Name");
        // type only fills the input, which show reports as quoted text; the user's name changes
        // only after the OK click.
        Run("type " + Setting + "/ChangeName/Input Sir Hero");
        Assert.Contains(Setting + "/ChangeName/Input  input \"Sir Hero\"", Run("show"));
        Click(Setting + "/ChangeName/OK");
        Assert.Equal("Sir Hero", PlayerData.user.name);
    }

    [Fact]
    public void ObjectsOutsideTheScreenAreNeitherShownNorHit()
    {
        BootOnHub();
        EnterBattle();
        string screen = Run("show");
        // These objects exist but are off the screen, so show leaves them out and click refuses
        // them. The loaded level is still "Level", which proves the refused Restart click did
        // nothing.
        Assert.DoesNotContain("NextFloorButton", screen);
        Assert.DoesNotContain("Victroy/Buttons", screen);
        Assert.DoesNotContain("SkillManager", screen);
        Assert.Equal("not on the screen: Level/NextFloorGate/NextFloorButton", Run("click Level/NextFloorGate/NextFloorButton"));
        Assert.StartsWith("not on the screen", Run("click BattleUICamera(Clone)/Canvas/Victroy/Buttons/Restart"));
        Assert.Equal("Level", Application.loadedLevelName);

        LoseBattle(); // the defeat slides the buttons in
        // The Map button, under the same Victroy/Buttons group that was refused before the defeat,
        // now takes a click.
        Click("BattleUICamera(Clone)/Canvas/Victroy/Buttons/Map");
    }

    [Fact]
    public void APanelScaledToZeroIsShownOnlyOnceItGrows()
    {
        const string Skills = "PlayerInfoCamera(Clone)/Canvas/CharacterSkill/";
        BootOnHub();
        Click("UICamera(Clone)/Canvas/Character");
        Click("PlayerInfoCamera(Clone)/Canvas/Skill");
        // The upgrade panel is in the scene but scaled to zero, so show omits it and click refuses
        // it. Only after Skill1 opens it and 0.3 of waiting has passed does it appear.
        Assert.DoesNotContain(Skills + "SkillUpgrade/Close", Run("show"));
        Assert.StartsWith("not on the screen", Run("click " + Skills + "SkillUpgrade/Close"));
        Click(Skills + "Skill1");
        Run("wait 0.3");
        Assert.Contains(Skills + "SkillUpgrade/Close", Run("show"));
    }

    [Fact]
    public void ATouchOnAButtonUnderItsMaskGoesToTheMask()
    {
        const string Arena = "UICamera(Clone)/Canvas/ArenaGroup/Group/";
        // The save gets 20 diamonds and arena 2 marked as initialised with zero challenge times,
        // so the arena 2 mask with its no-challenges text is shown.
        TactilePlayerData.SetInt("MyDiamonds", 20);
        TactilePlayerData.SetInt("Arena2Init", 1);
        TactilePlayerData.SetInt("Arena2ChallengeTimes", 0);
        Data.getPassDataManager().setClear(5, 0, 3); // the arena's lock is lifted
        BootOnHub();
        Click("UICamera(Clone)/Canvas/Arena");

        Assert.Contains(Arena + "Arena2Mask/Text  \"No challenges left\"", Run("show"));
        // The click reports that the touch landed on Arena2Mask, which lies over Arena2. After a
        // wait the scene is still not "Level" and diamonds stay at 20, so the covered button did
        // nothing.
        Assert.Equal("touched " + Arena + "Arena2Mask, which lies over " + Arena + "Arena2", Run("click " + Arena + "Arena2"));
        Run("wait 1");
        Assert.NotEqual("Level", Application.loadedLevelName);
        Assert.Equal(20, PlayerData.MyDiamonds);
        // Arena1 has no mask over it in this setup and takes the click.
        Click(Arena + "Arena1");
    }

    [Fact]
    public void DraggingAHeroWithFullSpFollowsItsSkillIconAsItSlidesIn()
    {
        BootOnHub();
        EnterBattle();
        Players warrior = Find<Players>(Hero);
        // Sp is set to 100 so the hero can be dragged onto Skill02. The drag reports the skill
        // icon it reached even though the icon is still sliding in.
        warrior.player.sp = 100f;
        Assert.Equal("dragged " + Hero + " onto Level/SkillBar/SkillManager/Skill02", Run("drag " + Hero + " Level/SkillBar/SkillManager/Skill02"));
        WaitUntil(() => warrior.shield > 0); // Skill02 shields the heroes
        // The shield appears and sp drops from 100 to 0, so the drag cast the skill and spent the
        // hero's sp.
        Assert.Equal(0f, warrior.player.sp);
    }

    [Fact]
    public void SameNamedRowsAreToldApartByTheirNumber()
    {
        const string Row = "MissionCamera(Clone)/Canvas/Content/Mission(Clone)";
        BootOnHub();
        // Two missions are made claimable, so the list holds two rows with the same name,
        // Mission(Clone). "#2" picks the second of them.
        PlayerData.setMissionStatusByType(TaskType.Cost_Gold, TaskStatus.CanReceive);
        PlayerData.setMissionStatusByType(TaskType.Kill_Pass, TaskStatus.CanReceive);
        Click("UICamera(Clone)/Canvas/Mission");
        Run("wait 0.1");
        Assert.Contains(Row + "#2/Receive  ", Run("show"));
        Click(Row + "#2/Receive");
        // After the click the second row shows Received, while the unnumbered path still finds a
        // Receive button. The first row was left untouched.
        Assert.NotNull(HostCommands.Find(Row + "#2/Received"));
        Assert.NotNull(HostCommands.Find(Row + "/Receive"));
    }
}
