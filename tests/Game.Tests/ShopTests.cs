using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Issues 5 and 6: dismantling an item from the backpack, and a store purchase through the billing
/// stand-in, on the screens' views as the player clicks them.
/// </summary>
public class ShopTests : GameTest
{
    static DataRead Data { get { return DataRead.getInstance(); } }

    static string Click(string path)
    {
        string answer = HostCommands.Run("click " + path);
        Assert.StartsWith("clicked", answer);
        return answer;
    }

    /// <summary>Drops the loaded save and tables, as a restart of the game does.</summary>
    static void Restart()
    {
        TactilePlayerData.CloseAutoSave(true);
        Data.ClearAll();
    }

    [Fact]
    public void DismantlingAnItemGivesItsFragmentsAndCoins()
    {
        TactilePlayerData.SetInt("targetLevel", 6); // past the tutorial, which blocks backpack clicks
        InvertroyManager.operType = OperType.dress; // the hero screen's mode
        Data.AddResource(ItemType.Equip, 1325, 1); // a shield whose fragment is 1601 (10 to a set, sells for 160)
        ViewLoader.Spawn("Views/CharacterEquip");
        EngineLoop.Tick(0.02f);

        Click("CharacterEquip/Backpack/Slot0");
        Click("CharacterEquip/ItemInfos/PackageTip/Resolve");
        Assert.Equal("Equip 1601 x10", HostCommands.Find("CharacterEquip/ItemInfos/ResolvedPanel/Fragment").GetComponent<Text>().text);
        Click("CharacterEquip/ItemInfos/ResolvedPanel/Ok");
        Click("CharacterEquip/ItemInfos/ResolvedConfirm/Confirm");

        Assert.Null(HostCommands.Find("CharacterEquip/ItemInfos/ResolvedConfirm"));
        Assert.Equal("10", HostCommands.Find("CharacterEquip/Backpack/Slot0/Count").GetComponent<Text>().text);
        Assert.Empty(EngineLoop.Exceptions);
        Restart();
        Assert.Equal(0, Data.getBackpackManager().getPropCount(ItemType.Equip, 1325));
        Assert.Equal(10, Data.getBackpackManager().getPropCount(ItemType.Equip, 1601));
        Assert.Equal(160, PlayerData.MyCoins);
    }

    [Fact]
    public void UnpaidPurchaseGrantsNothingAndACompletedOneGrantsItOnce()
    {
        GameObject store = ViewLoader.Spawn("Views/Store");
        MenuManager.OnStore(true, true);
        Click("Store/Content/DiamondGroup/1"); // 60 diamonds for real money, doubled on the first buy
        EngineLoop.Run(1f);
        Assert.Equal(0, PlayerData.MyDiamonds);
        Assert.Equal(0, PlayerData.getPlayerTotalRecharge());

        Assert.True(SDKManager.CompletePendingPurchaseForTest());
        Assert.False(SDKManager.CompletePendingPurchaseForTest());
        Assert.False(store.transform.Find("Content/DiamondGroup/1/FirstBuy").gameObject.activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
        Restart();
        Assert.Equal(120, PlayerData.MyDiamonds);
        Assert.Equal(6, PlayerData.getPlayerTotalRecharge());
    }
}
