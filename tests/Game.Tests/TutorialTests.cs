using UnityEngine;
using Xunit;

/// <summary>
/// The tutorial's steps and the small tip screen, played from the start through the
/// host's commands.
/// </summary>
public class TutorialTests : GameTest
{
    const string Tips = "TipCamera(Clone)/Canvas/Tips/Home/";
    const string Hero = "PlayerInfoCamera(Clone)/Canvas/";

    /// <summary>Wins the battle as the last floor's clearing does and goes back to the camp.</summary>
    static void WinToCamp()
    {
        Manager.Level.OnVictroy(victroyType.none);
        Run("wait 10");
        Click("BattleUICamera(Clone)/Canvas/Victroy/Buttons/Restart");
        Run("wait 1");
    }

    /// <summary>Opens the map from the camp, checks the hand is on the level, and enters it.</summary>
    static void Fight(int level)
    {
        Click("UICamera(Clone)/Canvas/Level");
        Run("wait 0.5");
        Assert.NotNull(HostCommands.Find(Tips + "StartLevel1")); // the hand on the level to play
        Assert.Equal(HostCommands.Find("LevelCamera(Clone)/Canvas/Map/" + level).transform.position.x,
            HostCommands.Find(Tips + "StartLevel1").transform.position.x, 0);
        Click("LevelCamera(Clone)/Canvas/Map/" + level);
        Click("LevelCamera(Clone)/Canvas/LevelInfos/Info/Fight");
        Run("wait 1");
    }

    [Fact]
    public void ANewSaveIsLedThroughTheTutorialsSteps()
    {
        Scenes.Boot();
        Run("wait 1");
        Assert.Contains(Tips + "StartLevel1  sprite hand", Run("show"));
        Click("LevelCamera(Clone)/Canvas/Map/1");
        Click("LevelCamera(Clone)/Canvas/LevelInfos/Info/Fight");
        Run("wait 1");
        WinToCamp();

        // Level 2: the equip step, then the potion step in battle.
        Click("UICamera(Clone)/Canvas/Character");
        Run("wait 0.5");
        Assert.NotNull(HostCommands.Find(Hero + "CharacterEquip/EquipTipHand/Hand"));
        Click(Hero + "CharacterEquip/Bag/Backpack/Slot0");
        Assert.Null(HostCommands.Find(Hero + "CharacterEquip/EquipTipHand"));
        Click(Hero + "CharacterEquip/Bag/ItemInfos/PackageTip/Dress");
        Click(Hero + "Back");
        Run("wait 0.5");
        Fight(2);
        const string potion = "SmallTipCamera(Clone)/Canvas/Tips/Level/UsePotionTip/";
        Assert.NotNull(HostCommands.Find(potion + "Hand1"));
        Click("BattleUICamera(Clone)/Canvas/PotionBag");
        Assert.NotNull(HostCommands.Find(potion + "Hand2"));
        Run("drag Level/UiManager/PotionButton/SpPotion Level/PlayerCreator/PlayerCreator1/Warrior");
        Run("drag Level/PlayerCreator/PlayerCreator1/Warrior Level/SkillBar");
        Run("wait 1");
        Assert.Null(HostCommands.Find(potion + "Hand2"));
        Assert.NotNull(HostCommands.Find(potion + "Group/Text2"));
        WinToCamp();

        // Level 3: the skill step leads to the hero screen's skill tab and its upgrade.
        Assert.NotNull(HostCommands.Find(Tips + "SkillStoneTip/Hand"));
        TactilePlayerData.SetInt("MySkillStones", 10);
        Click("UICamera(Clone)/Canvas/Character");
        Run("wait 0.5");
        Click(Hero + "Skill");
        Click(Hero + "CharacterSkill/Skill1");
        Run("wait 0.3"); // the upgrade panel grows in
        Click(Hero + "CharacterSkill/SkillUpgrade/Upgrade");
        Assert.True(HelpManager.HasFinishedSkillStoneTip());
        Click(Hero + "Back");
        Run("wait 0.5");
        Fight(3);
        TactilePlayerData.SetInt("WarriorspPoint", 1); // the point of the level-up the battles' experience gives
        WinToCamp();

        // Level 4: the level-up step spends a stat point.
        Assert.NotNull(HostCommands.Find(Tips + "LevelUpTip/Hand"));
        Click("UICamera(Clone)/Canvas/Character");
        Run("wait 0.5");
        Click(Hero + "Info");
        Click(Hero + "CharacterInfo/Add/Str");
        Assert.Equal(1, HelpManager.HasFinishedLevelUp);
        Click(Hero + "Back");
        Run("wait 0.5");
        Fight(4);
        int coins = PlayerData.MyCoins;
        WinToCamp();

        // Level 5: the tip pays for the first hero's unlock and leads to the next hero's unlock button.
        Assert.Equal(coins + 2000, PlayerData.MyCoins);
        Click("UICamera(Clone)/Canvas/Character");
        Run("wait 0.5");
        Transform hand = HostCommands.Find(Tips + "UnlockPlayerTip/Hand").transform;
        Assert.Equal(-90f, hand.eulerAngles.z - 360f, 0); // pointing at the next hero's button
        Vector3 onRight = hand.position;
        Click(Hero + "Hero/Right");
        Run("wait 1");
        Assert.NotEqual(onRight, hand.position); // on to the unlock button
        Click(Hero + "Hero/Unlock");
        Run("wait 0.5");
        Click("PromptView/OkButton");
        Assert.Equal(coins, PlayerData.MyCoins); // the unlock is paid by the tip's 2000 coins
        Assert.Equal(1, HelpManager.HasUnlockPlayer);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ARefusedPotionShowsItsSmallTipForAMoment()
    {
        TactilePlayerData.SetInt("MyCoins", 300);
        PotionManager.SetPotionCount(PotionType.HpPotion, 5, 0);
        Boot();
        Click("UICamera(Clone)/Canvas/PotionShop");
        Click("UICamera(Clone)/Canvas/PotionShopPanel/Part/Hp"); // at the cap of 5: refused
        Assert.Contains("SmallTipCamera(Clone)/Canvas/SmallTips/PotionCount  \"You can carry 5 of each potion at most\"", Run("show"));
        Run("wait 2.5");
        Assert.Null(HostCommands.Find("SmallTipCamera(Clone)/Canvas/SmallTips/PotionCount"));
        Assert.Empty(EngineLoop.Exceptions);
    }
}
