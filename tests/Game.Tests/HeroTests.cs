/*
 * Plays the hub's hero, equipment, skill and guide screens by clicking scene paths, then reads
 * back on-screen text, sprite names and saved values. Each test seeds save keys or resources
 * before Boot or OpenHeroScreen, because the screens read the save when they open. Info and Bag
 * are path prefixes for the hero screen's canvas and its backpack. SlotOf finds an item's backpack
 * cell by its icon, so a test does not depend on slot order. Every test ends by checking that the
 * engine loop caught no exception.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Heroes and equipment, from the start command through the hub's screens as the
/// player clicks them.
/// </summary>
public class HeroTests : GameTest
{
    const string Info = "PlayerInfoCamera(Clone)/Canvas/";
    const string Bag = Info + "CharacterEquip/Bag/";

    /// <summary>Starts the game on the hub and opens the hero screen (on its equipment tab).</summary>
    static void OpenHeroScreen()
    {
        Boot();
        Click("UICamera(Clone)/Canvas/Character");
    }

    /// <summary>The backpack cell of the hero screen or the upgrade screen showing model.</summary>
    static string SlotOf(string bag, string model)
    {
        // Scans cells 0 to gridTotal-1 and returns the first one whose icon sprite equals the
        // model, for example "Equip1046". It returns null when nothing matches. The bag prefix
        // lets it serve both the hero screen and "EquipUpCamera(Clone)/Canvas/Bag/".
        for (int i = 0; i < MySettings.gridTotal; i++) {
            string path = bag + "Backpack/Slot" + i;
            if (Find<InventroySlot>(path).icon.sprite.name == model) return path;
        }
        return null;
    }

    static Players[] Heroes()
    {
        // Without a using for System, Object here is UnityEngine.Object.
        return Object.FindObjectsOfType<Players>();
    }

    [Fact]
    public void DraggedHeroJoinsTheLineupAndEachHeroStaysOneObject()
    {
        TactilePlayerData.SetInt("MageisUnlock", 1);
        Boot();
        // The Mage, unlocked by its save key, is dragged onto slot 2. Slot 1 keeps the Warrior.
        Run("drag PlayerSelectCamera(Clone)/PlayerCreator/Mage PlayerSelectCamera(Clone)/PlayerCreator/PlayerCreator2");
        Assert.Equal("Mage", TactilePlayerData.GetString("PlayerCreator2"));
        Assert.Equal("Warrior", TactilePlayerData.GetString("PlayerCreator1"));

        Click("UICamera(Clone)/Canvas/Character"); // the hero screen borrows the heroes
        Click(Info + "Back");
        // After the hero screen has opened and closed, there are still exactly four hero objects,
        // all parented back under PlayerCreator.
        Assert.Equal(4, Heroes().Length);
        Assert.All(Heroes(), p => Assert.Equal("PlayerCreator", p.transform.parent.name));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void TeamLevelShowsOnEnteringTheHub()
    {
        TactilePlayerData.SetInt("Warriorlv", 5); // level 6
        Boot();
        Assert.Equal("6", TextAt("PlayerSelectCamera(Clone)/Canvas/TeamLevelText"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void HeroScreenSwitchesTabsAndHeroes()
    {
        OpenHeroScreen();
        Assert.NotNull(HostCommands.Find(Info + "CharacterEquip"));
        Click(Info + "Info");
        Assert.Null(HostCommands.Find(Info + "CharacterEquip"));
        // The Info tab shows the Warrior's Sta as 12.
        Assert.Equal("12", TextAt(Info + "CharacterInfo/Sta"));
        Click(Info + "Skill");
        Assert.NotNull(HostCommands.Find(Info + "CharacterSkill/Skill1"));
        // The Right arrow switches to the Mage: the name, InvertroyManager.character and the 3D
        // display all change, and only the Mage is shown.
        Click(Info + "Hero/Right");
        Assert.Equal("Mage", TextAt(Info + "Hero/Name"));
        Assert.Equal(Characters.Mage, InvertroyManager.character);
        Assert.NotNull(HostCommands.Find("PlayerInfoCamera(Clone)/Display/Mage"));
        Assert.Null(HostCommands.Find("PlayerInfoCamera(Clone)/Display/Warrior"));

        Click(Info + "Back");
        // Back closes the hero screen and returns to the hub's hero selection.
        Assert.Null(HostCommands.Find("PlayerInfoCamera(Clone)"));
        Assert.NotNull(HostCommands.Find("PlayerSelectCamera(Clone)/PlayerCreator/Mage"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void UnlockingAHeroCostsItsPriceAndLetsItJoinTheLineup()
    {
        TactilePlayerData.SetInt("MyCoins", 2500);
        OpenHeroScreen();
        Click(Info + "Info");
        Click(Info + "Hero/Right");
        Assert.Equal("2000", TextAt(Info + "Hero/Unlock/Price"));
        Click(Info + "Hero/Unlock");
        // The price of 2000 is confirmed through the prompt, so 2500 coins drop to 500 and the
        // unlock key is saved as 1.
        Click("PromptView/OkButton");

        Assert.Equal(500, PlayerData.MyCoins);
        Assert.Equal(1, TactilePlayerData.GetInt("MageisUnlock"));
        Assert.Null(HostCommands.Find(Info + "Hero/Unlock"));
        Click(Info + "Back");
        // Back on the hub, the Mage has lost its Locked child and is now draggable.
        Assert.Null(HostCommands.Find("PlayerSelectCamera(Clone)/PlayerCreator/Mage/Locked"));
        Assert.NotNull(Find<PlayerCreatorTrigger>("PlayerSelectCamera(Clone)/PlayerCreator/Mage"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void StatPointsAreSpentOneByOneAndAResetGivesThemBackForDiamonds()
    {
        TactilePlayerData.SetInt("Warriorlv", 2); // level 3
        TactilePlayerData.SetInt("WarriorspPoint", 2);
        TactilePlayerData.SetInt("MyDiamonds", 60);
        OpenHeroScreen();
        Click(Info + "Info");
        Click(Info + "CharacterInfo/Add/Str");
        // One point moves Str from 10 to 11 and leaves 1 of the 2 points.
        Assert.Equal("11", TextAt(Info + "CharacterInfo/Str"));
        Assert.Equal("1", TextAt(Info + "CharacterInfo/Points"));

        Click(Info + "CharacterInfo/ResetSp");
        Click("PromptView/OkButton");
        // The reset costs 50 diamonds (60 to 10), puts Str back to 10 and the points back to 2,
        // and saves Warriorstr as 0.
        Assert.Equal(10, PlayerData.MyDiamonds);
        Assert.Equal("10", TextAt(Info + "CharacterInfo/Str"));
        Assert.Equal("2", TextAt(Info + "CharacterInfo/Points"));
        Assert.Equal(0, TactilePlayerData.GetInt("Warriorstr"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ALockedSkillIsBoughtWithSkillStonesAndMadeTheDefault()
    {
        TactilePlayerData.SetInt("MyDiamonds", 25);
        OpenHeroScreen();
        Click(Info + "Skill");
        Click(Info + "CharacterSkill/Skill3");
        Run("wait 0.3"); // the panel grows from nothing
        const string panel = Info + "CharacterSkill/SkillUpgrade/";
        Assert.NotNull(HostCommands.Find(panel + "Upgrade/UnlockText"));
        // The Default button is missing while the skill is locked.
        Assert.Null(HostCommands.Find(panel + "Default"));
        Click(panel + "Upgrade");

        // The unlock takes 10 diamonds (25 to 15) and shows level 1, with 20 skill stones needed
        // for the next level.
        Assert.Equal(15, PlayerData.MyDiamonds);
        Assert.Equal("Lv.01", TextAt(panel + "Level"));
        Assert.Equal("x 20", TextAt(panel + "Cost/Count"));
        Click(panel + "Default");
        // Default saves Skill03 as the Warrior's default skill.
        Assert.Equal((int)SkillType.Skill03, PlayerData.DefaultSkill(Characters.Warrior));
        Assert.Equal(1, TactilePlayerData.GetInt("WarriorSkill03Level"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ABackpackItemIsInspectedWornAndTakenOff()
    {
        Data.AddResource(ItemType.Equip, 1001, 1); // a weapon the Warrior may wear
        OpenHeroScreen();
        // The 1001 weapon is the only item, so it sits in Slot0.
        Click(Bag + "Backpack/Slot0");
        Assert.Equal("Equip 1001", TextAt(Bag + "ItemInfos/PackageTip/Name"));
        Click(Bag + "ItemInfos/PackageTip/Dress");

        // Wearing the weapon puts its icon in the Weapon slot and takes it out of the backpack.
        Assert.Equal("Equip1001", Find<PlayerEquipSlot>(Info + "CharacterEquip/Worn/Weapon").icon.sprite.name);
        Assert.Equal(0, Data.getBackpackManager().getPropCount(ItemType.Equip, 1001));
        Click(Info + "Info");
        Assert.Equal("38", TextAt(Info + "CharacterInfo/Power")); // 30, strength 1, damage up to 7 at level 1

        Click(Info + "Equip");
        Click(Info + "CharacterEquip/Worn/Weapon");
        Click(Bag + "ItemInfos/PackageTip/DressOff");
        // After taking it off, the slot's sprite reads "0", the item is back in the backpack and
        // the Warrior wears no weapon.
        Assert.Equal("0", Find<PlayerEquipSlot>(Info + "CharacterEquip/Worn/Weapon").icon.sprite.name);
        Assert.Equal(1, Data.getBackpackManager().getPropCount(ItemType.Equip, 1001));
        Assert.Null(Data.getPlayerEquipManager().getMyEquipByEquipType(Characters.Warrior, EquipType.Weapon));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void AnItemIsUpgradedWithTheExperienceOfItsFeedItems()
    {
        TactilePlayerData.SetInt("MyCoins", 100);
        Data.AddResource(ItemType.Equip, 1046, 1);
        Data.AddResource(ItemType.Equip, 1101, 1); // feed: 10 experience
        OpenHeroScreen();
        Click(SlotOf(Bag, "Equip1046"));
        Click(Bag + "ItemInfos/PackageTip/Upgrade");
        Run("wait 0.2");
        const string up = "EquipUpCamera(Clone)/Canvas/";
        Assert.Null(HostCommands.Find("PlayerInfoCamera(Clone)"));
        Click(SlotOf(up + "Bag/", "Equip1101"));
        Click(up + "UpEquip/Feed0");
        // Choosing the feed item shows the experience it gives.
        Assert.Equal("+10", TextAt(up + "UpEquip/Exp"));
        Click(up + "UpEquip/Upgrade");

        // The upgrade costs 10 coins (100 to 90) and uses up the feed item.
        Assert.Equal(90, PlayerData.MyCoins);
        Assert.Equal(0, Data.getBackpackManager().getPropCount(ItemType.Equip, 1101));
        Assert.NotNull(HostCommands.Find(up + "Bag/ItemInfos/ShowItemLevelUp"));
        Click(up + "Back");
        Assert.NotNull(SlotOf(Bag, "Equip1046")); // back in the backpack
        string id = Data.getBackpackManager().getPropListById(ItemType.Equip, 1046).Single();
        // After Back, the target is in the backpack again and holds the 10 experience.
        Assert.Equal(10, Data.getEquipDataManager().getMyEquip(id).upExp);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void AnItemPutOnTheStrengthenSlotBecomesTheUpgradeTarget()
    {
        Data.AddResource(ItemType.Equip, 1046, 1);
        OpenHeroScreen();
        Run("click " + Info + "CharacterEquip/Worn/Strengthen"); // nothing selected: stays
        Assert.NotNull(HostCommands.Find(Info + "CharacterEquip"));
        // With an item selected, the Strengthen slot opens the upgrade screen with that item as
        // the target and takes it out of the backpack.
        Click(SlotOf(Bag, "Equip1046"));
        Click(Info + "CharacterEquip/Worn/Strengthen");
        Run("wait 0.2");
        Assert.Null(HostCommands.Find("PlayerInfoCamera(Clone)"));
        Assert.Equal("Equip1046", Find<Image>("EquipUpCamera(Clone)/Canvas/UpEquip/Target").sprite.name);
        Assert.Equal(0, Data.getBackpackManager().getPropCount(ItemType.Equip, 1046));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void AdvancingAStarSpendsItsFragmentsAndCoins()
    {
        TactilePlayerData.SetInt("MyCoins", 1200);
        Data.AddResource(ItemType.Equip, 1325, 1); // its fragment is 1601
        Data.AddResource(ItemType.Equip, 1601, 10);
        OpenHeroScreen();
        Click(SlotOf(Bag, "Equip1325"));
        Click(Bag + "ItemInfos/PackageTip/Advance");
        // Shows owned fragments against required fragments: 10/10 before the advance.
        Assert.Equal("10/10", TextAt(Bag + "ItemInfos/ShowItemAdvanced/Fragment"));
        Click(Bag + "ItemInfos/ShowItemAdvanced/Advance");

        // The advance costs 1000 coins and all 10 fragments. The item goes to star 1, and the next
        // star needs 20 fragments.
        Assert.Equal(200, PlayerData.MyCoins);
        Assert.Equal(0, Data.getBackpackManager().getPropCount(ItemType.Equip, 1601));
        string id = Data.getBackpackManager().getPropListById(ItemType.Equip, 1325).Single();
        Assert.Equal(1, Data.getEquipDataManager().getMyEquip(id).star);
        Assert.Equal("0/20", TextAt(Bag + "ItemInfos/ShowItemAdvanced/Fragment"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void EquipmentGuideShowsWhereAnItemDropsAndLeadsToThatLevel()
    {
        // Marks level 1 as cleared with 3 stars at the current difficulty before boot.
        Data.getPassDataManager().setClear(1, Manager.difficultyLevel, 3);
        Boot();
        Click("UICamera(Clone)/Canvas/EquipGuide");
        const string guide = "EquipGuideCamera(Clone)/Canvas/";
        Assert.Equal("在Level 4掉落", TextAt(guide + "Info/From")); // opens on 1046
        Assert.NotNull(HostCommands.Find(guide + "Info/Buy")); // not reached: offered in a gift pack
        Click(guide + "Tabs/Cap");
        Click(guide + "Items/Cap/1101");
        Assert.Equal("在Level 1掉落", TextAt(guide + "Info/From"));
        // Fight closes the guide, sets levelId to 1 and opens the level screen.
        Click(guide + "Info/Fight");
        Run("wait 0.5");

        Assert.Null(HostCommands.Find("EquipGuideCamera(Clone)"));
        Assert.Equal(1, Manager.levelId);
        Assert.NotNull(HostCommands.Find("LevelCamera(Clone)"));
        Assert.Empty(EngineLoop.Exceptions);
    }
}
