/*
 * Drives the pet screen: upgrading, sending to battle, releasing and hatching pets, checking coin
 * costs, refunds and the saved pet list. OpenPetScreen prepares every test after boot. It raises
 * the team level, recruits pet 101 from fragments, sets that pet's level and the coins, then opens
 * the screen. Because the screen reads this state when it opens, the setup must come before the
 * click.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The pet screen, played from the hub as the start command does.
/// </summary>
public class PetTests : GameTest
{
    /// <summary>
    /// Path of the first slot, which lists the only recruited pet.
    /// </summary>
    const string Slot1 = "PetCamera(Clone)/Canvas/PetsGroup/Slot1";

    /// <summary>
    /// Being a property, it calls Data.getPetManager() on each use, including after Restart.
    /// </summary>
    static PetManager Pets { get { return Data.getPetManager(); } }

    /// <summary>Team level 7, the Wolf pup (pet 101) recruited at level 3 and the coins, then the hub's Pet button.</summary>
    static void OpenPetScreen(int coins, int level = 3)
    {
        BootOnHub();
        TeamLevelManager.SetTeamLevel(7);
        // Ten fragments are added before recruitPet, which spends them. The level is then written
        // straight into the saved pet data.
        Pets.addPetFragment(101, 10);
        Pets.recruitPet(101);
        Pets.getUserPetData(101).level = level;
        // Sets the balance that the costs and refunds below are counted from.
        PlayerData.SaveCoins(coins);
        Click("UICamera(Clone)/Canvas/Pet");
        Run("wait 0.1");
    }

    [Fact]
    public void PetIsUpgradedSentToBattleReleasedAndAnotherHatched()
    {
        OpenPetScreen(5000);
        Assert.Equal("Wolf pup", TextAt(Slot1 + "/Name"));
        Assert.Equal("3", TextAt(Slot1 + "/Level"));
        Assert.NotNull(HostCommands.Find("PetCamera(Clone)/Pets/WolfBabe"));

        Click(Slot1 + "/Upgrade"); // row 3 of petUp: 300 coins
        Assert.Equal("4", TextAt(Slot1 + "/Level"));
        Assert.Equal(4700, PlayerData.MyCoins);
        // The upgrade also counts once toward the pet-upgrade mission.
        Assert.Equal(1, PlayerData.getMissionProgressByType(TaskType.Pet_Up));

        Click(Slot1 + "/Battle");
        Assert.True(Pets.isBattle(101));
        Assert.Null(HostCommands.Find(Slot1 + "/Battle"));

        // The first Delete opens the confirm dialog, which hides the pet models. Cancel must bring
        // the model back, and only the second Delete followed by OK releases the pet.
        Click(Slot1 + "/Delete");
        Assert.Null(HostCommands.Find("PetCamera(Clone)/Pets"));
        Click("PetCamera(Clone)/Canvas/PetDeleteGroup/Group/Cancel");
        Assert.NotNull(HostCommands.Find("PetCamera(Clone)/Pets/WolfBabe"));
        Click(Slot1 + "/Delete");
        Click("PetCamera(Clone)/Canvas/PetDeleteGroup/Group/OK");
        Run("wait 0.1");
        Assert.Equal(5060, PlayerData.MyCoins); // 60% of the 600 its level-ups cost
        // The released slot shows its lock, and the pet's model is gone.
        Assert.NotNull(HostCommands.Find(Slot1 + "/Lock"));
        Assert.Null(HostCommands.Find("PetCamera(Clone)/Pets/WolfBabe"));
        Assert.Empty(Pets.getAllRecuritPet());

        Pets.addPetFragment(102, 10); // the Slime's recruit cost
        Click("PetCamera(Clone)/Canvas/PetsGroup/GetPet");
        // The wait lets the hatch finish before the egg panel is closed.
        Run("wait 1.5");
        Click("PetCamera(Clone)/Canvas/PetEgg/Close");
        Assert.Equal("Slime", TextAt(Slot1 + "/Name"));
        // The hatch spends all ten fragments.
        Assert.Equal(0, Pets.getUserPetData(102).fragment);

        Click("PetCamera(Clone)/Canvas/PetsGroup/Close");
        Run("wait 0.1");
        Assert.Null(HostCommands.Find("PetCamera(Clone)"));
        Assert.NotNull(HostCommands.Find("UICamera(Clone)/Canvas/Pet"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void PetSentToBattleFightsInTheNextLevel()
    {
        OpenPetScreen(0);
        Click(Slot1 + "/Battle");
        Click("PetCamera(Clone)/Canvas/PetsGroup/Close");
        // The battle flag set on the pet screen carries into the level, where the pet creator
        // spawns the wolf model.
        EnterBattle();
        Assert.NotNull(HostCommands.Find("Level/PetCreator/WolfBabe(Clone)"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void UpgradeStopsAtTheStarsCapAndWithoutTheCoinsOpensTheCoinDialog()
    {
        OpenPetScreen(5000, 10); // a 1-star pet caps at 10
        // At the cap the click changes nothing: the level and the coins stay as they were.
        Click(Slot1 + "/Upgrade");
        Assert.Equal(10, Pets.getUserPetData(101).level);
        Assert.Equal(5000, PlayerData.MyCoins);

        Pets.getUserPetData(101).level = 3;
        PlayerData.SaveCoins(0, 4801); // 199 left, 300 needed
        Click(Slot1 + "/Upgrade");
        // Short of coins, Upgrade opens the gold variant of the not-enough dialog and hides the
        // pet models. It charges nothing and leaves the level at 3.
        Assert.NotNull(HostCommands.Find("SmallTipCamera(Clone)/Canvas/NotEnoughGroup/Group/Gold"));
        Assert.Null(HostCommands.Find("PetCamera(Clone)/Pets"));
        Assert.Equal(3, Pets.getUserPetData(101).level);
        Assert.Equal(199, PlayerData.MyCoins);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ReleaseRefundsSixtyPercentOfThePastLevelUpsAndIsSaved()
    {
        OpenPetScreen(0, 5);
        Click(Slot1 + "/Delete");
        Click("PetCamera(Clone)/Canvas/PetDeleteGroup/Group/OK");
        Assert.Equal(600, PlayerData.MyCoins); // 60% of 100 + 200 + 300 + 400
        // Restart reloads from saved data, so the empty list shows the release was saved.
        Restart();
        Assert.Empty(Pets.getAllRecuritPet());
    }

    [Fact]
    public void BattleAsksFirstWhenThePetIsOnAHunt()
    {
        Run("network off"); // no server time: the hunt cannot be broken off
        OpenPetScreen(0);
        TreasureData treasure = Data.getOtherDataManager().treasureData;
        // Marks a hunt in progress whose petSelect2 is pet 101, which makes Battle ask before
        // acting.
        treasure.workStatus = TreasureData.TreasureStatus.Working;
        treasure.petSelect2 = "101";

        Click(Slot1 + "/Battle");
        Assert.Equal("该宠物正在寻宝中,继续该操作将中断寻宝", TextAt("PromptView/Content"));
        Click("PromptView/CancelButton");
        Run("wait 0.1");
        Assert.Null(HostCommands.Find("PromptView"));

        // After OK with no network, a one-button prompt asks for a connection. Neither the battle
        // flag nor the hunt's pet changes.
        Click(Slot1 + "/Battle");
        Click("PromptView/OkButton");
        Run("wait 0.1");
        Assert.Equal("中断寻宝需要网络连接", TextAt("PromptView/Content"));
        Assert.Null(HostCommands.Find("PromptView/CancelButton"));
        Assert.False(Pets.isBattle(101));
        Assert.Equal("101", treasure.petSelect2);
        Assert.Empty(EngineLoop.Exceptions);
    }
}
