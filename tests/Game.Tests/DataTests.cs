/*
 * Checks the game's data layer without loading a scene: table rows read through the Data managers,
 * saves that must survive Restart, the reward roll in Manager.getRewardData, values driven by the
 * server clock, and spending of coins and diamonds. Save tests write through the game's own APIs,
 * call Restart and read back, so the write-then-restart order is what they check. Reward tests set
 * Manager.levelInfo, levelId and the difficulty before Manager.Init, because getRewardData reads
 * them. Clock tests move the server time forward with setServerTime and read values that depend on
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// Tables through DataRead, saves through TactilePlayerData, rewards, timers and money.
/// </summary>
public class DataTests : GameTest
{
    // ---- tables

    [Fact]
    public void EveryTableLoadsThroughItsManager()
    {
        Assert.Equal(EquipType.Weapon, Data.getEquipDataManager().getEquipDataById(1001).equipType);
        Assert.True(Data.getEquipDataManager().getEquipTypeList(EquipType.Strengthen).Count >= 3);
        Assert.Equal(150, Data.getMonsterDataManager().getMonsterDataById(2003).hp);
        PassData tower = Data.getPassDataManager().getPassDataByLevelID(10001);
        // The tower level 10001 lists its rewards in this order and has three floors, while level
        // 99999 has 31.
        Assert.Equal(new[] { "1501", "1502", "1503" }, tower.reward.Select(r => r.itemId));
        Assert.Equal(3, tower.floorEnemys.Count);
        Assert.Equal(31, Data.getPassDataManager().getPassDataByLevelID(99999).floorEnemys.Count);
        Assert.Equal(20, Data.getSkillInfoDataManager().getSkillInfoData(Characters.Warrior, SkillType.Skill01, 2).upCost);
        Assert.True(Data.getUpEquipDataManager().getLevelUpExp(1, 1) > 0);
        Assert.Equal(1502, Data.getShopDataManager().getShopData(5).itemId);
        Assert.Equal(ItemType.Diamond, Data.getSignDataManager().getSignDataByDayIndex(6).itemType);
        // Every PotionType has a row that carries that same type back.
        foreach (PotionType type in Enum.GetValues(typeof(PotionType)))
            Assert.Equal(type, Data.getPotionsDataManager().getPotionsData(type).potionsType);
        Assert.Equal(3, Data.getGiftDataManager().getGiftList(1).Count);
        Assert.NotEmpty(Data.getPayPackageDataManager().getPayPackageList(5, 2));
        Assert.Equal(5900, Data.getPetUpDataManager().getPetUpCost(59));
        Assert.Equal("heroGift", Data.getPayKeyDataManager().getPayKeyData(99).key);
        // Every TaskType except None has a task row.
        foreach (TaskType type in Enum.GetValues(typeof(TaskType)))
            if (type != TaskType.None)
                Assert.Equal(type, Data.getTaskDataManager().getSingleTaskDataByType(type).taskType);
        Assert.NotNull(Data.getPetManager().getPetData(104));
        for (int grade = 1; grade <= 5; grade++)
            Assert.NotNull(Data.getChestDataManager().getRanChestData(grade).goldOnce);
        Assert.NotNull(Data.getChestDataManager().getChestData(true));
        Assert.NotNull(Data.getChestDataManager().getChestData(false));
        for (int slot = 1; slot <= 6; slot++)
            Assert.NotEqual(ItemType.None, Data.getBlackMarketDataManager().getRanBlackMarketDataByKey(slot).itemType);
    }

    // ---- saves

    [Fact]
    public void BackpackItemsSurviveARestart()
    {
        InvertroyManager.AddItem(Data.getEquipDataManager().getEquipDataById(1001));
        // Adding 1501 twice, with counts 2 and 1, leads to a count of 3 after the restart, so
        // repeated adds stack.
        InvertroyManager.AddItem(Data.getEquipDataManager().getEquipDataById(1501), 2);
        InvertroyManager.AddItem(Data.getEquipDataManager().getEquipDataById(1501), 1);
        // The key of the single 1001 entry must still resolve to equip 1001 after the restart.
        string key = Data.getBackpackManager().getPropListById(ItemType.Equip, 1001)[0];

        Restart();

        Assert.Equal(1, Data.getBackpackManager().getPropCount(ItemType.Equip, 1001));
        Assert.Equal(3, Data.getBackpackManager().getPropCount(ItemType.Equip, 1501));
        Assert.Equal(1001, Data.getEquipDataManager().getMyEquip(key).getEquipData().id);
    }

    [Fact]
    public void WornEquipSurvivesARestart()
    {
        InvertroyManager.AddItem(Data.getEquipDataManager().getEquipDataById(1101));
        string key = Data.getBackpackManager().getPropListById(ItemType.Equip, 1101)[0];
        // The item is taken out of the backpack before being worn. After the restart the Mage
        // still wears it and the backpack is empty.
        Data.getBackpackManager().takeOut(key);
        Data.getPlayerEquipManager().putInEquip(Characters.Mage, key, EquipType.Hat);

        Restart();

        Assert.Equal(key, Data.getPlayerEquipManager().getMyEquipByEquipType(Characters.Mage, EquipType.Hat).Id);
        Assert.Equal(0, Data.getBackpackManager().getInBackPackCount());
    }

    // ---- Manager.getRewardData

    /// <summary>
    /// The level's rewards as LevelInfos.Init copies them from the pass row (Init itself also
    /// loads the enemy icons, which are views, not data).
    /// </summary>
    static List<ItemData> Rewards(int levelId)
    {
        LevelInfos info = new LevelInfos();
        info.PreInit(levelId);
        // Fills the reward list by hand instead of calling Init.
        info.reward = info.getPassData().reward.ToList();
        return Rewards(info);
    }

    static List<ItemData> Rewards(LevelInfos info)
    {
        Manager.levelInfo = info;
        Manager.levelId = info.levelID;
        // Manager.Init runs after levelInfo and levelId are set, because getRewardData then reads
        // them.
        Manager.Init();
        return Manager.getRewardData();
    }

    [Fact]
    public void TutorialLevelsDropEveryReward()
    {
        // Level 2 yields exactly items 1201, 1301 and 101, in this order.
        Assert.Equal(new[] { 1201, 1301, 101 }, Rewards(2).Select(r => r.itemId));
        Assert.Contains(Rewards(5), r => r.itemId == 1003);
    }

    [Fact]
    public void HardDifficultyDoublesTheAmounts()
    {
        // With target level 9 and difficulty 1, item 1001 from level 1 comes out with num 2.
        Manager.TargetLevel = 9;
        Manager.difficultyLevel = 1;
        ItemData sure = Rewards(1).Single(r => r.itemId == 1001);
        Assert.Equal(2, sure.num);
    }

    [Fact]
    public void TowerGivesEveryRewardInFixedAmounts()
    {
        List<ItemData> rewards = Rewards(10002);
        Assert.Equal(new[] { 1502, 1503, 1501 }, rewards.Select(r => r.itemId));
        // Tower level 10002 gives all three stones with the fixed counts 4, 8 and 6.
        Assert.Equal(new[] { 4, 8, 6 }, rewards.Select(r => r.num));
        Assert.All(rewards, r => Assert.Equal(ItemType.Equip, r.itemType));
    }

    [Fact]
    public void LevelWithoutDropsGivesTheStoneOfItsDifficulty()
    {
        // The infinity battle (built as InfinityBattle does) drops nothing; each difficulty the
        // picker sets (DifficultySelector: normal and two hard tiers) gets its own stone.
        LevelInfos infinity = new LevelInfos();
        infinity.PreInit(99999);
        infinity.Init(99999);
        int[] stones = { 1501, 1502, 1503 };
        for (int difficulty = 0; difficulty <= 2; difficulty++)
        {
            Manager.difficultyLevel = difficulty;
            ItemData stone = Rewards(infinity).Single();
            // Difficulty 0, 1 and 2 give stone 1501, 1502 and 1503, one each.
            Assert.Equal(stones[difficulty], stone.itemId);
            Assert.Equal(1, stone.num);
        }
    }

    // ---- clocks

    static ServerTimeData Clock { get { return Data.getOtherDataManager().timeData; } }

    [Fact]
    public void EnergyRegeneratesWithServerTime()
    {
        Clock.setServerTime(ServerTimeStatus.SUCCESS, DateTime.Now);
        PlayerData.SetMyEnergy(0, 30);
        // Spending 30 leaves 70. The request for 500 is more than what is left, and it leaves 70
        // unchanged.
        PlayerData.SetMyEnergy(0, 500);
        Assert.Equal(70, PlayerData.GetMyEnergy());

        Clock.setServerTime(ServerTimeStatus.SUCCESS, DateTime.Now.AddMinutes(11));
        // Eleven server minutes later the energy reads 72, and a day later it reads 100.
        Assert.Equal(72, PlayerData.GetMyEnergy());
        Clock.setServerTime(ServerTimeStatus.SUCCESS, DateTime.Now.AddDays(1));
        Assert.Equal(100, PlayerData.GetMyEnergy());
    }

    [Fact]
    public void DailyCountersRefillOnTheNextServerDay()
    {
        Clock.setServerTime(ServerTimeStatus.SUCCESS, DateTime.Now);
        Data.getOtherDataManager().towerFightCountData.delValue(1);
        PlayerData.EnergyRecoverTimes.delTimes();
        // After one tower fight and one energy recovery, the counts are 2 and 4. On the next
        // server day they read 3 and 5.
        Assert.Equal(2, Data.getOtherDataManager().towerFightCountData.getValue());
        Assert.Equal(4, PlayerData.EnergyRecoverTimes.GetTimes());

        Clock.setServerTime(ServerTimeStatus.SUCCESS, DateTime.Now.AddDays(1));
        Assert.Equal(3, Data.getOtherDataManager().towerFightCountData.getValue());
        Assert.Equal(5, PlayerData.EnergyRecoverTimes.GetTimes());
    }

    // ---- money, missions, skills

    [Fact]
    public void CoinsAndDiamondsAreSpentOnlyWhenEnough()
    {
        PlayerData.SaveCoins(1000);
        PlayerData.SaveCoins(0, 300, GoldCost.UNKNOWN, null);
        PlayerData.SaveCoins(0, 800, GoldCost.UNKNOWN, null);
        // Starting from 1000, spending 300 goes through, but 800 is more than the 700 left and is
        // refused.
        Assert.Equal(700, PlayerData.MyCoins);

        PlayerData.SaveDiamonds(50);
        PlayerData.SaveDiamonds(0, 60, DiamondCost.UNKNOWN, null);
        PlayerData.SaveDiamonds(0, 20, DiamondCost.UNKNOWN, null);
        // With 50 diamonds, 60 is refused and 20 is spent, leaving 30, so 31 is not enough.
        Assert.Equal(30, PlayerData.MyDiamonds);
        Assert.False(PlayerData.isResourceEnough(31, ItemType.Diamond));
    }

    [Fact]
    public void MissionProgressSurvivesARestart()
    {
        PlayerData.SaveCoins(1000);
        PlayerData.SaveCoins(0, 600, GoldCost.UNKNOWN, null);
        Restart();
        // The 600 coins spent are kept as Cost_Gold progress across the restart. At 600 the task
        // is not yet claimable, but after 400 more, 1000 in all, it is.
        Assert.Equal(600, PlayerData.getMissionProgressByType(TaskType.Cost_Gold));
        Assert.Equal((int)TaskStatus.CantReceive, PlayerData.getMissionStatusByType(TaskType.Cost_Gold));

        PlayerData.SaveCoins(0, 400, GoldCost.UNKNOWN, null);
        Assert.Equal((int)TaskStatus.CanReceive, PlayerData.getMissionStatusByType(TaskType.Cost_Gold));
    }

    [Fact]
    public void SkillUnlockIsRefusedWithoutDiamonds()
    {
        PlayerData.SaveDiamonds(5);
        new SkillData(Characters.Archer, SkillType.Skill02).UnLock(Characters.Archer, SkillType.Skill02);
        // SkillData is built anew for each check, so the asserts read the saved state. With 5
        // diamonds the unlock is refused and nothing is spent.
        Assert.True(new SkillData(Characters.Archer, SkillType.Skill02).isLock);
        Assert.Equal(5, PlayerData.MyDiamonds);

        PlayerData.SaveDiamonds(10);
        new SkillData(Characters.Archer, SkillType.Skill02).UnLock(Characters.Archer, SkillType.Skill02);
        SkillData unlocked = new SkillData(Characters.Archer, SkillType.Skill02);
        Assert.Equal(1, unlocked.level);
        Assert.Equal(5, PlayerData.MyDiamonds);
        // The successful unlock sets level 1 and counts one Skill_Up mission step.
        Assert.Equal(1, PlayerData.getMissionProgressByType(TaskType.Skill_Up));
    }
}
