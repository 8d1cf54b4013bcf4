using System;

/// <summary>
/// The player's saved profile and economy, all kept in TactilePlayerData: coins, diamonds,
/// energy, potion cap, skills, missions, infinity battle, arena, gifts, purchases, head and name.
/// Spending more than is owned is refused and changes nothing.
/// </summary>
public static class PlayerData
{
    /// <summary>
    /// The player's account record; the name is read from the save on every use.
    /// </summary>
    public class User
    {
        public string name
        {
            get
            {
                return TactilePlayerData.GetString(NameKey, DefaultName);
            }
        }
    }

    /// <summary>
    /// Energy refills the player may still buy today: OtherDataManager's daily "buyEnergy" counter.
    /// </summary>
    public class EnergyRecover
    {
        public int GetTimes()
        {
            return DataRead.getInstance().getOtherDataManager().buyEnergyCountData.getValue();
        }

        public void delTimes()
        {
            DataRead.getInstance().getOtherDataManager().buyEnergyCountData.delValue(1);
        }
    }

    private const string CoinsKey = "MyCoins";
    private const string DiamondsKey = "MyDiamonds";
    private const string NameKey = "PlayerName";
    private const string DefaultName = "Player";
    private const string HeadKey = "PlayerHead";
    private const string DefaultHead = "warrior";
    private const string PotionMaximumKey = "PotionMaximumLevel";
    private const string AutoFightKey = "AutoFight";
    private const string ArenaPointsKey = "ArenaPoints";
    private const string InfinityStepKey = "InfinityBattleStep";
    private const string InfinityGoldKey = "InfinityBattleTotalGold";
    private const string InfinityTimesKey = "ToadyLeftInfinityBattleTimes";
    private const string TotalRechargeKey = "PlayerTotalRecharge";

    /// <summary>
    /// Potions of each type the player may carry: 5 at first, +1 per upgrade up to 10; each
    /// upgrade costs 50 diamonds more than the one before (50, 100, ... 250).
    /// </summary>
    private const int PotionMaximumStart = 5;
    private const int PotionMaximumMax = 10;
    private const int PotionMaximumPriceStep = 50;

    /// <summary>
    /// Hero level cap.
    /// </summary>
    private const int HeroLevelMax = 60;

    /// <summary>
    /// Daily challenges of each arena level.
    /// </summary>
    private const int ArenaChallengeTimes = 3;

    /// <summary>
    /// Saved infinity hp of a hero that has not fought in this run: more than any hpMax, so the
    /// hero starts with full hp (Players.setInfinityHpAndSp clamps it).
    /// </summary>
    private const int InfinityFullHp = int.MaxValue;

    public static readonly User user = new User();
    public static readonly EnergyRecover EnergyRecoverTimes = new EnergyRecover();

    #region coins and diamonds

    public static int MyCoins
    {
        get
        {
            return TactilePlayerData.GetInt(CoinsKey, 0);
        }
    }

    public static int MyDiamonds
    {
        get
        {
            return TactilePlayerData.GetInt(DiamondsKey, 0);
        }
    }

    /// <summary>
    /// Adds add coins and spends cost; refused when the coins (after add) are fewer than cost.
    /// A spend is reported to analytics with costType and reason and counts for the Cost_Gold
    /// mission.
    /// </summary>
    public static void SaveCoins(int add, int cost = 0, GoldCost costType = GoldCost.UNKNOWN, string reason = null)
    {
        int coins = MyCoins + add;
        if (coins < cost)
            return;
        TactilePlayerData.SetInt(CoinsKey, coins - cost);
        if (cost > 0)
        {
            AnalyseUtil.goldCost(cost, costType, reason);
            MissionManager.addMissionProgress(TaskType.Cost_Gold, cost);
        }
    }

    /// <summary>
    /// As SaveCoins, for diamonds and the Cost_Diamond mission.
    /// </summary>
    public static void SaveDiamonds(int add, int cost = 0, DiamondCost costType = DiamondCost.UNKNOWN, string reason = null)
    {
        int diamonds = MyDiamonds + add;
        if (diamonds < cost)
            return;
        TactilePlayerData.SetInt(DiamondsKey, diamonds - cost);
        if (cost > 0)
        {
            AnalyseUtil.diamondCost(cost, costType, reason);
            MissionManager.addMissionProgress(TaskType.Cost_Diamond, cost);
        }
    }

    /// <summary>
    /// Whether price can be paid in the given currency (Gold or Diamond); other types cannot.
    /// </summary>
    public static bool isResourceEnough(int price, ItemType type)
    {
        switch (type)
        {
            case ItemType.Gold:
                return MyCoins >= price;
            case ItemType.Diamond:
                return MyDiamonds >= price;
        }
        return false;
    }

    #endregion

    #region energy

    private static TimeUpData Energy()
    {
        return DataRead.getInstance().getOtherDataManager().EnergyUpData;
    }

    public static int GetMyEnergy()
    {
        return Energy().getValue();
    }

    /// <summary>
    /// Adds add energy (past the maximum if need be) and spends cost; refused when short.
    /// </summary>
    public static void SetMyEnergy(int add, int cost)
    {
        TimeUpData energy = Energy();
        if (energy.getValue() + add < cost)
            return;
        if (add > 0)
            energy.addValue(add, false);
        if (cost > 0)
            energy.delValue(cost);
    }

    /// <summary>
    /// Fills energy up to the maximum; energy already above it is kept.
    /// </summary>
    public static void SetFullEnergy()
    {
        TimeUpData energy = Energy();
        int value = energy.getValue();
        if (value < energy.getMaxValue())
            energy.addValue(energy.getMaxValue() - value, true);
    }

    #endregion

    #region potions

    public static int PotionMaximumLevel()
    {
        return TactilePlayerData.GetInt(PotionMaximumKey, PotionMaximumStart);
    }

    public static int MaxPotionMaximum()
    {
        return PotionMaximumMax;
    }

    /// <summary>
    /// Diamonds for the next upgrade of the potion cap.
    /// </summary>
    public static int PotionMaximumUpgradePrice()
    {
        return (PotionMaximumLevel() - PotionMaximumStart + 1) * PotionMaximumPriceStep;
    }

    public static void PotionMaximumLevelUp()
    {
        int level = PotionMaximumLevel();
        if (level < PotionMaximumMax)
            TactilePlayerData.SetInt(PotionMaximumKey, level + 1);
    }

    #endregion

    #region heroes and skills

    public static int LevelMax()
    {
        return HeroLevelMax;
    }

    /// <summary>
    /// The highest level found in the skill table.
    /// </summary>
    public static int SkillLevelMax()
    {
        SkillInfoDataManager manager = DataRead.getInstance().getSkillInfoDataManager();
        int max = 0;
        foreach (PlayerSkillType type in Enum.GetValues(typeof(PlayerSkillType)))
        {
            if (type == PlayerSkillType.none)
                continue;
            max = Math.Max(max, manager.getSkillMaxLevel(type));
        }
        return max;
    }

    /// <summary>
    /// The skill auto-fight uses at full SP, as an int SkillType; Skill01 until one is chosen.
    /// </summary>
    public static int DefaultSkill(Characters c)
    {
        return TactilePlayerData.GetInt(c.ToString() + "DefaultSkill", (int)SkillType.Skill01);
    }

    public static void SetDefaultSkill(Characters c, SkillType type)
    {
        TactilePlayerData.SetInt(c.ToString() + "DefaultSkill", (int)type);
    }

    public static bool getAutoFight()
    {
        return TactilePlayerData.GetInt(AutoFightKey, 0) == 1;
    }

    public static void setAutoFight(bool isAuto)
    {
        TactilePlayerData.SetInt(AutoFightKey, isAuto ? 1 : 0);
    }

    /// <summary>
    /// Whether the level is cleared on the Normal map.
    /// </summary>
    public static bool HasClearLevel(int levelId)
    {
        return DataRead.getInstance().getPassDataManager().isClear(levelId, (int)MapDifficulty.Normal);
    }

    #endregion

    #region missions

    /// <summary>
    /// An int TaskStatus; CantReceive (in progress) until set.
    /// </summary>
    public static int getMissionStatusByType(TaskType type)
    {
        return TactilePlayerData.GetInt("MissionStatus" + type.ToString(), (int)TaskStatus.CantReceive);
    }

    public static void setMissionStatusByType(TaskType type, TaskStatus status)
    {
        TactilePlayerData.SetInt("MissionStatus" + type.ToString(), (int)status);
    }

    public static int getMissionProgressByType(TaskType type)
    {
        return TactilePlayerData.GetInt("MissionProgress" + type.ToString(), 0);
    }

    public static void setMissionProgressByType(TaskType type, int progress)
    {
        TactilePlayerData.SetInt("MissionProgress" + type.ToString(), progress);
    }

    #endregion

    #region infinity battle

    /// <summary>
    /// Floor of the running infinity battle; 0 when no run is going on.
    /// </summary>
    public static int getCurInfinityBattleStep()
    {
        return TactilePlayerData.GetInt(InfinityStepKey, 0);
    }

    /// <summary>
    /// Step 0 ends the run, so the gold counted for it starts again from 0.
    /// </summary>
    public static void setCurInfinityBattleStep(int step)
    {
        TactilePlayerData.SetInt(InfinityStepKey, step);
        if (step == 0)
            TactilePlayerData.SetInt(InfinityGoldKey, 0);
    }

    /// <summary>
    /// Gold picked up in the current run.
    /// </summary>
    public static int getInfinityBattleTotalGold()
    {
        return TactilePlayerData.GetInt(InfinityGoldKey, 0);
    }

    public static void setInfinityBattleTotalGold(int gold)
    {
        TactilePlayerData.SetInt(InfinityGoldKey, gold);
    }

    /// <summary>
    /// { hp, sp } the hero named headName carries to the next floor; -1 hp marks a dead hero, and
    /// a hero not saved in this run has full hp and 0 sp.
    /// </summary>
    public static int[] getInfinityPlayerSPHP(string headName)
    {
        return new int[] {
            TactilePlayerData.GetInt("Infinity" + headName + "Hp", InfinityFullHp),
            TactilePlayerData.GetInt("Infinity" + headName + "Sp", 0)
        };
    }

    public static void setInfinityPlayerSPHP(string headName, int hp, int sp)
    {
        TactilePlayerData.SetInt("Infinity" + headName + "Hp", hp);
        TactilePlayerData.SetInt("Infinity" + headName + "Sp", sp);
    }

    /// <summary>
    /// Every hero back to full hp and 0 sp for the next run.
    /// </summary>
    public static void resetInfinitySPHP()
    {
        foreach (Characters c in Enum.GetValues(typeof(Characters)))
        {
            if (c == Characters.none)
                continue;
            TactilePlayerData.DeleteKey("Infinity" + c.ToString() + "Hp");
            TactilePlayerData.DeleteKey("Infinity" + c.ToString() + "Sp");
        }
    }

    /// <summary>
    /// Infinity runs left today; 1 until set (InfinityBattle.loginInit gives 1 a day).
    /// </summary>
    public static int getToadyLeftInfinityBattleTimes()
    {
        return TactilePlayerData.GetInt(InfinityTimesKey, 1);
    }

    public static void setToadyLeftInfinityBattleTimes(int times)
    {
        TactilePlayerData.SetInt(InfinityTimesKey, times);
    }

    #endregion

    #region arena

    public static int GetArenaPoints()
    {
        return TactilePlayerData.GetInt(ArenaPointsKey, 0);
    }

    /// <summary>
    /// Adds add points and spends cost; refused when short.
    /// </summary>
    public static void SetArenaPoints(int add, int cost)
    {
        int points = GetArenaPoints() + add;
        if (points < cost)
            return;
        TactilePlayerData.SetInt(ArenaPointsKey, points - cost);
    }

    /// <summary>
    /// Challenges left today on the arena level with this object name.
    /// </summary>
    public static int GetChallengeTimes(string levelName)
    {
        return TactilePlayerData.GetInt(levelName + "ChallengeTimes", ArenaChallengeTimes);
    }

    /// <summary>
    /// Uses one challenge of the level.
    /// </summary>
    public static void SetChallengeTimes(string levelName)
    {
        int times = GetChallengeTimes(levelName);
        if (times > 0)
            TactilePlayerData.SetInt(levelName + "ChallengeTimes", times - 1);
    }

    public static void ResetChallengeTimes(string levelName)
    {
        TactilePlayerData.SetInt(levelName + "ChallengeTimes", ArenaChallengeTimes);
    }

    #endregion

    #region gifts and purchases

    /// <summary>
    /// 1 once the gift pack of the hero (a Characters name) is bought, else 0.
    /// </summary>
    public static int getHeroGiftStatus(string heroKey)
    {
        return TactilePlayerData.GetInt("HeroGift" + heroKey, 0);
    }

    public static void buyHeroGiftStatus(string heroKey)
    {
        TactilePlayerData.SetInt("HeroGift" + heroKey, 1);
    }

    /// <summary>
    /// Adds a real-money payment to the player's recharge total.
    /// </summary>
    public static void addPlayerTotalRecharge(int number)
    {
        TactilePlayerData.SetInt(TotalRechargeKey, getPlayerTotalRecharge() + number);
    }

    public static int getPlayerTotalRecharge()
    {
        return TactilePlayerData.GetInt(TotalRechargeKey, 0);
    }

    /// <summary>
    /// Whether the diamond pack with this shop id still has its first-buy bonus (Store doubles the
    /// first purchase, then calls setHasBuyDiamondItem).
    /// </summary>
    public static bool isHasBuyDiamondItem(int id)
    {
        return TactilePlayerData.GetInt("HasBuyDiamondItem" + id, 0) == 0;
    }

    public static void setHasBuyDiamondItem(int id)
    {
        TactilePlayerData.SetInt("HasBuyDiamondItem" + id, 1);
    }

    /// <summary>
    /// The purchase flags below are 1 in the save once the purchase has completed.
    /// </summary>
    public static bool HasNewBiePackage()
    {
        return TactilePlayerData.GetInt("HasNewBiePackage", 0) == 1;
    }

    public static bool HasPurchaseAutoAttackFaster()
    {
        return TactilePlayerData.GetInt("HasPurchaseAutoAttackFaster", 0) == 1;
    }

    public static bool HasPurchaseMoreEXP()
    {
        return TactilePlayerData.GetInt("HasPurchaseMoreEXP", 0) == 1;
    }

    #endregion

    #region head and name

    /// <summary>
    /// Head icon: "warrior", "archer", "assassin" or "magic".
    /// </summary>
    public static string getPlayerHead()
    {
        return TactilePlayerData.GetString(HeadKey, DefaultHead);
    }

    public static void setPlayerHead(string head)
    {
        TactilePlayerData.SetString(HeadKey, head);
    }

    public static void setPlayerName(string name)
    {
        TactilePlayerData.SetString(NameKey, name);
    }

    #endregion
}
