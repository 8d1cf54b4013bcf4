/*
 * Exercises the economy screens: dismantling gear, real-money purchases completed through
 * SDKManager's pending purchase, the map's equip shop, chests, the black market, the store, the
 * potion shop, gifts, hero packs and ads. Most tests seed currencies through TactilePlayerData
 * before Boot so the game reads them at start. Others spawn a view directly and tick the engine.
 * Restart follows a change wherever the test must show the result was saved and not only
 * displayed. Shown and BackpackItems are the local helpers for presence by path and for the total
 * item count.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Dismantling an item from the backpack, and a store purchase through the billing
/// stand-in, on the screens' views as the player clicks them. Then the shop and economy screens, each
/// played from the start as the host's commands play it.
/// </summary>
public class ShopTests : GameTest
{
    /// <summary>
    /// Tells whether HostCommands.Find locates an object at the path.
    /// </summary>
    static bool Shown(string path)
    {
        return HostCommands.Find(path) != null;
    }

    /// <summary>
    /// Sums the counts of every backpack entry, so each stack counts by its size; an empty backpack
    /// gives 0.
    /// </summary>
    static int BackpackItems()
    {
        return Data.getBackpackManager().getAllBackInfoList().Sum(b => b.count);
    }

    [Fact]
    public void DismantlingAnItemGivesItsFragmentsAndCoins()
    {
        TactilePlayerData.SetInt("targetLevel", 6); // past the tutorial, which blocks backpack clicks
        InvertroyManager.operType = OperType.dress; // the hero screen's mode
        Data.AddResource(ItemType.Equip, 1325, 1); // a shield whose fragment is 1601 (10 to a set, sells for 160)
        // The view is spawned directly and ticked one 0.02 s frame so its backpack slots exist
        // before the clicks.
        ViewLoader.Spawn("Views/CharacterEquip");
        EngineLoop.Tick(0.02f);

        Click("CharacterEquip/Backpack/Slot0");
        Click("CharacterEquip/ItemInfos/PackageTip/Resolve");
        // The panel names ten of fragment 1601. Ok then asks for confirmation, and Confirm
        // performs the dismantle.
        Assert.Equal("Equip 1601 x10", TextAt("CharacterEquip/ItemInfos/ResolvedPanel/Fragment"));
        Click("CharacterEquip/ItemInfos/ResolvedPanel/Ok");
        Click("CharacterEquip/ItemInfos/ResolvedConfirm/Confirm");

        Assert.Null(HostCommands.Find("CharacterEquip/ItemInfos/ResolvedConfirm"));
        // Slot0 now holds the stack of 10 fragments.
        Assert.Equal("10", TextAt("CharacterEquip/Backpack/Slot0/Count"));
        Assert.Empty(EngineLoop.Exceptions);
        // After Restart the shield is gone, the fragments remain, and the 160 coins from its sale
        // were saved.
        Restart();
        Assert.Equal(0, Data.getBackpackManager().getPropCount(ItemType.Equip, 1325));
        Assert.Equal(10, Data.getBackpackManager().getPropCount(ItemType.Equip, 1601));
        Assert.Equal(160, PlayerData.MyCoins);
    }

    [Fact]
    public void UnpaidPurchaseGrantsNothingAndACompletedOneGrantsItOnce()
    {
        // The spawned store is kept so FirstBuy's active state can be read from it later.
        GameObject store = ViewLoader.Spawn("Views/Store");
        MenuManager.OnStore(true, true);
        Click("Store/Content/DiamondGroup/1"); // 60 diamonds for real money, doubled on the first buy
        // A second of engine time passes with the purchase still pending: no diamonds and no
        // recharge total are granted.
        EngineLoop.Run(1f);
        Assert.Equal(0, PlayerData.MyDiamonds);
        Assert.Equal(0, PlayerData.getPlayerTotalRecharge());

        // The first completion returns true and grants the purchase. The second finds nothing
        // pending and returns false, so the grant happens once.
        Assert.True(SDKManager.CompletePendingPurchaseForTest());
        Assert.False(SDKManager.CompletePendingPurchaseForTest());
        // The first-buy badge is hidden once the doubled purchase is done.
        Assert.False(store.transform.Find("Content/DiamondGroup/1/FirstBuy").gameObject.activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
        // The values read after Restart show the doubled 120 diamonds and a recharge total of 6
        // were saved.
        Restart();
        Assert.Equal(120, PlayerData.MyDiamonds);
        Assert.Equal(6, PlayerData.getPlayerTotalRecharge());
    }

    [Fact]
    public void MapEquipShopLightsOnceTheLevelBeforeItIsCleared()
    {
        Boot();
        Click("UICamera(Clone)/Canvas/Level");
        Run("wait 0.5");
        const string shop = "LevelCamera(Clone)/Canvas/Map/EquipShop";
        // Before level 5 is cleared, the shop's button is disabled and has no glow.
        Assert.False(Find<Button>(shop).enabled);
        Assert.False(Shown(shop + "/Glow"));

        Data.getPassDataManager().setClear(5, (int)MapDifficulty.Normal, 3); // as winning level 5 does
        Click("LevelCamera(Clone)/Canvas/Difficulty"); // closing the difficulty panel refreshes the map
        Click("LevelCamera(Clone)/Canvas/DifficultySelector/Group/Close");
        Run("wait 0.5");
        Assert.True(Find<Button>(shop).enabled);
        Assert.True(Shown(shop + "/Glow"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ChestFromTheLostBattleOpensFreeThenForCoins()
    {
        TactilePlayerData.SetInt("MyCoins", 9000);
        Boot();
        EnterBattle();
        LoseBattle();
        // The fail panel's Chest button goes back to Home and opens the chest screen with three
        // free gold opens.
        Click("BattleUICamera(Clone)/Canvas/Victroy/FailGround/Chest");
        Run("wait 1");
        Assert.Equal("Home", Application.loadedLevelName);
        const string chest = "ChestCamera(Clone)/Canvas/";
        Assert.Equal("免费次数：3/3", TextAt(chest + "OpenPanel/GoldGroup/Info"));

        // Backpack total before opening. Each result panel's numbers are added to it, so the
        // totals must match exactly.
        int items = BackpackItems();
        Click(chest + "OpenPanel/GoldGroup/Single"); // free: three free gold opens and no cooldown yet
        Run("wait 1.5");
        items += int.Parse(TextAt(chest + "OnceResult/Item1/number"));
        Assert.Equal(items, BackpackItems());
        Assert.Equal(9000, PlayerData.MyCoins);
        Assert.Equal(2, TactilePlayerData.GetInt("chestFreeCount"));

        Click(chest + "OnceResult/Back"); // the next free gold open is ten minutes away
        Assert.False(Shown(chest + "OpenPanel/GoldGroup/Single/Free"));
        Assert.True(Shown(chest + "OpenPanel/GoldGroup/Single/Price"));
        // Ten opens cost the full 9000 coins, leaving 0.
        Click(chest + "OpenPanel/GoldGroup/Ten");
        Run("wait 1.5");
        Assert.Equal(0, PlayerData.MyCoins);
        items += Enumerable.Range(1, 10).Sum(i => int.Parse(TextAt(chest + "TenResult/Item" + i + "/number")));
        Assert.Equal(items, BackpackItems());
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void BlackMarketSellsEachSlotOnceAndKeepsItSold()
    {
        TactilePlayerData.SetInt("MyCoins", 600);
        Boot();
        Click("UICamera(Clone)/Canvas/BlackMarket");
        const string market = "BlackMarketCamera(Clone)/Canvas/";
        Assert.Equal("500", TextAt(market + "Slot1/Value")); // both rows of slot 1 cost 500 coins
        Assert.False(Shown(market + "Slot1/Sold"));
        // The saved market data begins with slot 1's item id before the first dash. It is read so
        // the bought item can be counted and shown unchanged after reopening.
        int id = int.Parse(TactilePlayerData.GetString("blackMarketData").Split('-')[0]);

        Click(market + "Slot1/Buy");
        // The second Buy on the sold slot charges nothing: 600 minus one price of 500 leaves 100.
        Click(market + "Slot1/Buy");
        Assert.Equal(100, PlayerData.MyCoins);
        Assert.Equal(1, Data.getBackpackManager().getPropCount(ItemType.Equip, id));
        Click(market + "Close");
        Run("wait 0.1");
        // Reopening must show the slot as sold and keep the same item in the saved data.
        Click("UICamera(Clone)/Canvas/BlackMarket");
        Assert.True(Shown(market + "Slot1/Sold"));
        Assert.Equal(id, int.Parse(TactilePlayerData.GetString("blackMarketData").Split('-')[0]));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void StoreFromTheHubSellsItemsForDiamonds()
    {
        TactilePlayerData.SetInt("MyDiamonds", 40);
        Boot();
        Click("UICamera(Clone)/Canvas/Store");
        const string store = "SmallTipCamera(Clone)/Canvas/Store/Content";
        Assert.True(Shown(store + "/DiamondGroup/1/FirstBuy")); // opens on the diamond tab
        Click(store + "/GoldItemTab");
        Click(store + "/GoldItemGroup/6"); // a revive potion for 30 diamonds
        Click(store + "/GoldItemGroup/6"); // 10 left: refused
        Assert.Equal(10, PlayerData.MyDiamonds);
        // Only the first purchase went through, so exactly one revive potion is owned.
        Assert.Equal(1, PotionManager.GetPotionCount(PotionType.ResurgencePotion));
        Click(store + "/Close");
        Assert.False(Shown(store));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void PotionShopSellsUpToTheCapAndDiamondsRaiseIt()
    {
        TactilePlayerData.SetInt("MyCoins", 300);
        TactilePlayerData.SetInt("MyDiamonds", 50);
        // Four HP potions are set before boot. The panel shows a cap of 5 out of a maximum of 10.
        PotionManager.SetPotionCount(PotionType.HpPotion, 4, 0);
        Boot();
        Click("UICamera(Clone)/Canvas/PotionShop");
        Run("wait 0.5");
        const string shop = "UICamera(Clone)/Canvas/PotionShopPanel/";
        Assert.Equal("5/10", TextAt(shop + "Part/Max"));
        Click(shop + "Part/Hp"); // 100 coins each
        Click(shop + "Part/Hp"); // the stack is at the cap of 5: refused
        Assert.Equal("x5", TextAt(shop + "Part/Hp/Count"));
        Assert.Equal(200, PlayerData.MyCoins);

        // MaxAdd opens the upgrade dialog priced at 50 diamonds. Paying spends all 50 and raises
        // the cap by one, to 6, so one more potion can be bought with the 200 coins left.
        Click(shop + "Part/MaxAdd");
        Assert.Equal("50", TextAt(shop + "Upgrade/Price"));
        Click(shop + "Upgrade/Ok");
        Assert.Equal("6/10", TextAt(shop + "Part/Max"));
        Assert.Equal(0, PlayerData.MyDiamonds);
        Click(shop + "Part/Hp");
        Assert.Equal("x6", TextAt(shop + "Part/Hp/Count"));
        Click(shop + "Part/Close");
        Run("wait 0.5");
        Assert.False(Shown(shop + "Part"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void StoreExchangesDiamondsForCoins()
    {
        TactilePlayerData.SetInt("MyDiamonds", 15);
        Boot();
        Click("UICamera(Clone)/Canvas/Store");
        const string store = "SmallTipCamera(Clone)/Canvas/Store/Content/";
        Click(store + "GoldItemTab");
        Click(store + "GoldItemGroup/Exchange"); // 10 diamonds for 1000 coins
        Click(store + "GoldItemGroup/Exchange"); // 5 left: refused
        // Only one exchange went through: 15 minus 10 leaves 5 diamonds and brings in 1000 coins.
        Assert.Equal(5, PlayerData.MyDiamonds);
        Assert.Equal(1000, PlayerData.MyCoins);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void NotEnoughCoinsPromptLeadsToTheStoresCoinTab()
    {
        Boot();
        Click("UICamera(Clone)/Canvas/Chest");
        Click("ChestCamera(Clone)/Canvas/OpenPanel/GoldGroup/Ten"); // 9000 coins, none owned
        const string prompt = "SmallTipCamera(Clone)/Canvas/NotEnoughGroup/Group";
        Assert.True(Shown(prompt + "/Gold"));
        Assert.False(Shown(prompt + "/Diamond"));
        Assert.True(Shown("ChestCamera(Clone)/Canvas/OpenPanel"));
        // Ok closes the prompt and opens the store on its gold tab rather than the diamond tab.
        // The chest panel stays open beneath it.
        Click(prompt + "/Ok");
        Assert.False(Shown(prompt));
        Assert.True(Shown("SmallTipCamera(Clone)/Canvas/Store/Content/GoldItemGroup"));
        Assert.False(Shown("SmallTipCamera(Clone)/Canvas/Store/Content/DiamondGroup"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void GiftsAreReceivedOnceTheirRechargeIsReached()
    {
        Boot();
        Click("UICamera(Clone)/Canvas/Gift");
        const string gift = "GiftCamera(Clone)/Canvas/";
        Assert.Equal("Login gift", TextAt(gift + "Title")); // the first tab with a gift to receive
        Click(gift + "Content0/Slot1/Receive");
        Click(gift + "Content0/Slot2/Receive");
        // The two login slots pay 500 coins and 10 diamonds between them. With nothing left to
        // receive, the tab's tip is hidden.
        Assert.Equal(500, PlayerData.MyCoins);
        Assert.Equal(10, PlayerData.MyDiamonds);
        Assert.True(Shown(gift + "Content0/Slot1/Received"));
        Assert.False(Shown(gift + "Tab0/Tips"));

        Click(gift + "Tab2/Unselect"); // the first-recharge gift needs 6 paid
        Assert.True(Shown(gift + "Content2/Slot1/Locked"));
        // Recharge closes the gift screen and opens the store. Closing the store returns to the
        // gifts.
        Click(gift + "Content2/Recharge");
        Assert.Null(HostCommands.Find("GiftCamera(Clone)"));
        Click("SmallTipCamera(Clone)/Canvas/Store/Content/DiamondGroup/1"); // 60 diamonds (doubled) for 6
        Assert.True(SDKManager.CompletePendingPurchaseForTest());
        Click("SmallTipCamera(Clone)/Canvas/Store/Content/Close"); // back to the gifts
        Click(gift + "Tab2/Unselect");
        Click(gift + "Content2/Slot1/Receive");
        // The total is 10 from the login gift, 120 from the doubled first purchase and 100 from
        // the first-recharge gift.
        Assert.Equal(10 + 120 + 100, PlayerData.MyDiamonds);
        Assert.Equal(1, Data.getBackpackManager().getPropCount(ItemType.Equip, 1046));
        Assert.True(Shown(gift + "Content2/Slot1/Received"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void HeroGiftPopsUpAtLevelFiveAndOnlyAPaidPurchaseGrantsIt()
    {
        TactilePlayerData.SetInt("Warriorlv", 4); // the warrior is at level 5
        Boot();
        const string pack = "HeroGiftCamera(Clone)/Canvas/";
        // The pack for the level-5 warrior pops up at boot; Unselect2 switches to the archer's
        // pack.
        Assert.Equal("战士特惠大礼包", TextAt(pack + "Desc"));
        Click(pack + "Unselect2");
        Click(pack + "Buy"); // the archer's pack, for real money
        Run("wait 1");
        Assert.Equal(0, PlayerData.MyDiamonds);
        Assert.Equal(0, PlayerData.getHeroGiftStatus("Archer"));

        // Completing the pending purchase once grants 980 diamonds, 8888 coins, equip 1029 and 98
        // toward the recharge total. The second call finds nothing pending.
        Assert.True(SDKManager.CompletePendingPurchaseForTest());
        Assert.False(SDKManager.CompletePendingPurchaseForTest());
        Assert.Equal(980, PlayerData.MyDiamonds);
        Assert.Equal(8888, PlayerData.MyCoins);
        Assert.Equal(1, Data.getBackpackManager().getPropCount(ItemType.Equip, 1029));
        Assert.Equal(98, PlayerData.getPlayerTotalRecharge());
        // The archer's tab is no longer shown once the pack is bought.
        Assert.False(Shown(pack + "Unselect2"));
        Click(pack + "Close");
        Run("wait 0.1");
        Assert.Null(HostCommands.Find("HeroGiftCamera(Clone)"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void NewbiePackageButtonStaysUntilThePackageIsBought()
    {
        Boot();
        const string newbie = "UICamera(Clone)/Canvas/PackageGroup/Newbie";
        Click(newbie); // no package screen exists in the game: nothing opens
        Run("wait 0.5");
        Assert.True(Shown(newbie));
        MenuManager.OnPurchaseNewBiePackage(); // what a completed package purchase raises
        Assert.False(Shown(newbie));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void NoAdVideoIsEverReadySoNoRewardComes()
    {
        Boot(); // the start asks the ad network to cache a rewarded video
        Run("wait 3");
        // No video is ready even after the wait, so PlayVideo pays neither coins nor diamonds.
        Assert.False(AdsManager.IsAdsReady());
        AdsManager.PlayVideo();
        Run("wait 1");
        Assert.Equal(0, PlayerData.MyCoins);
        Assert.Equal(0, PlayerData.MyDiamonds);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void EquipGuideBuyOpensOnlyTheSelectedItemsGift()
    {
        Boot();
        Click("UICamera(Clone)/Canvas/EquipGuide"); // opens on 1046, sold in the total recharge gift
        const string guide = "EquipGuideCamera(Clone)/Canvas/";
        Click(guide + "Items/Weapon/1029"); // the archer's weapon, sold in the archer's hero pack
        // Buy opens the hero gift on the archer's pack and closes the guide. The recharge gift
        // screen that sells 1046 must not open.
        Click(guide + "Info/Buy");
        Run("wait 0.5");
        Assert.Equal("弓箭手特惠大礼包", TextAt("HeroGiftCamera(Clone)/Canvas/Desc"));
        Assert.Null(HostCommands.Find("GiftCamera(Clone)"));
        Assert.Null(HostCommands.Find("EquipGuideCamera(Clone)"));
        Assert.Empty(EngineLoop.Exceptions);
    }
}
