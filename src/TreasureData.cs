/*
 * Runs a timed treasure hunt whose state lives in player storage: the selected hero and pets, the
 * start time, the status, and two award maps keyed by item type and id. startWork, which needs
 * server time, rolls the full reward set up front, stamps the start time and marks the hunt
 * Working. breakOffWork pays out only gold, scaled by elapsed time, and returns to Free; workOver
 * pays every current award when the status is Settlement. Each payout is also added to the history
 * map, which is saved afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TreasureData {
    /// <summary>
    /// 21600 seconds, or six hours: the full hunt length used by remainingTime and the divisor for
    /// early-stop gold.
    /// </summary>
    private const int WORK_GAP_TIME = 2 * 60 * 60 * 3;
    //工作时间要求最少30分钟
    private const int WORK_MIN_TIME = 30 * 60;

    //当前选宠物
    public string petSelect {
        // "-1" means no pet chosen; otherwise the string must parse as a pet id for startWork.
        get {
            return TactilePlayerData.GetString("treasure_petSelect", "-1");
        }
        set {
            TactilePlayerData.SetString("treasure_petSelect", value);
        }
    }
    //当前选宠物2
    public string petSelect2 {
        get {
            return TactilePlayerData.GetString("treasure_petSelect2", "-1");
        }
        set {
            TactilePlayerData.SetString("treasure_petSelect2", value);
        }
    }
    //当前选人
    public string playerSelect {
        // Holds "-1" for no hero; otherwise it is a name passed to ObjectBuffer.InstantiateObject
        // in startWork.
        get {
            return TactilePlayerData.GetString("treasure_playerSelect", "-1");
        }
        set {
            TactilePlayerData.SetString("treasure_playerSelect", value);
        }
    }
    //当前奖励
    private Dictionary<string, ItemData> currentAwards;
    //历史奖励
    private Dictionary<string, ItemData> historyAwards;

    public TreasureData() {
        // Both maps are loaded here, so add and get calls can index them from the start.
        getCurrentAwards();
        getHistoryAwards();
    }

    public void saveCurrentAwards() {
        List<string> awardStrList = new List<string>();
        foreach(var item in currentAwards) {
            // Each award is stored as its own JSON string inside a JSON list of strings.
            awardStrList.Add(item.Value.toJsonStr());
        }
        string awardStr = JsonConvertor<List<string>>.Object2Json(awardStrList);
        TactilePlayerData.SetString("treasure_currentAwards", awardStr);
    }

    public void getCurrentAwards() {
        string userStrs = TactilePlayerData.GetString("treasure_currentAwards");
        currentAwards = new Dictionary<string, ItemData>();
        if (userStrs != null && userStrs.Length > 0) {
            List<string> userStrList = JsonConvertor<string>.Json2ObjectGroup(userStrs);
            foreach (var jstr in userStrList) {
                ItemData pd = JsonSerializer.HashtableToObject<ItemData>(jstr.hashtableFromJson());
                // Entries are re-keyed by getKey, so two saved entries with the same key keep only
                // the last.
                currentAwards[pd.getKey()] = pd;
            }
        }
    }

    public List<ItemData> getCurrentAwardsList() {
        List<ItemData> awardList = new List<ItemData>();
        foreach (var item in currentAwards) {
            awardList.Add(item.Value);
        }
        return awardList;
    }

    public void saveHistoryAwards() {
        List<string> awardStrList = new List<string>();
        foreach (var item in historyAwards) {
            awardStrList.Add(item.Value.toJsonStr());
        }
        string awardStr = JsonConvertor<List<string>>.Object2Json(awardStrList);
        TactilePlayerData.SetString("treasure_historyAwards", awardStr);
    }

    public void getHistoryAwards() {
        string userStrs = TactilePlayerData.GetString("treasure_historyAwards");
        historyAwards = new Dictionary<string, ItemData>();
        if (userStrs != null && userStrs.Length > 0) {
            List<string> userStrList = JsonConvertor<string>.Json2ObjectGroup(userStrs);
            foreach (var jstr in userStrList) {
                ItemData pd = JsonSerializer.HashtableToObject<ItemData>(jstr.hashtableFromJson());
                historyAwards[pd.getKey()] = pd;
            }
        }
    }

    public bool startWork() {
        if (DataRead.getInstance().getOtherDataManager().timeData.isGetSeverTime) {
            // Any earlier current awards are discarded before the new roll.
            currentAwards = new Dictionary<string, ItemData>();
            //英雄
            if (playerSelect != "-1") {
                // Instantiates the selected hero object to read its combat power and level.
                Players tmpPlayer = ObjectBuffer.InstantiateObject(playerSelect, false).GetComponent<Players>();
                int maxGold = tmpPlayer.player.getCombatPower();
                // Random.Range with ints excludes the upper bound, so combat power 100 gives 2400
                // to 4799 gold.
                int gold = UnityEngine.Random.Range(maxGold * 24, maxGold * 48);
                addCurrentItem(ItemType.Gold, 0, gold);
                int maxDiamond = tmpPlayer.player.lv;
                // For example, level 10 gives 0 to 4 diamonds.
                int diamond = UnityEngine.Random.Range(0, maxDiamond / 2);
                addCurrentItem(ItemType.Diamond, 0, diamond);
            }
            bool isMore = false;
            //宠物
            if (petSelect != "-1") {
                // Reads the pet's upgrade level, which sets both its gold range and its material
                // quantity cap.
                UserPetData pdata = DataRead.getInstance().getPetManager().getUserPetData(int.Parse(petSelect));
                int maxGold = pdata.level;
                int gold = UnityEngine.Random.Range(maxGold * 24, maxGold * 48);
                // Gold from every source merges into one entry through addCurrentItem.
                addCurrentItem(ItemType.Gold, 0, gold);

                int ra = UnityEngine.Random.Range(0, 100);
                // Values 71 to 99 pass, 29 of 100.
                if (ra > 70) {//约30%的机率获得强化材料或药水
                    ra = UnityEngine.Random.Range(0, 100);
                    int[] ids;
                    bool isEquip = true;
                    // Values 51 to 99, 49 of 100, pick the Strengthen equip id list, which is
                    // added as ItemType.Equip; the rest pick potion ids, added as
                    // ItemType.Potions.
                    if (ra > 50) {
                        ids = DataRead.getInstance().getEquipDataManager().getEquipTypeIdList(EquipType.Strengthen);
                        isEquip = false;
                    } else {
                        ids = DataRead.getInstance().getPotionsDataManager().getAllPotionsIds();
                    }
                    int length = ids.Length;
                    int index = UnityEngine.Random.Range(0, length);
                    int id = ids[index];
                    // The quantity ranges from 1 up to one below the pet's level.
                    int num = UnityEngine.Random.Range(1, maxGold);
                    if (!isEquip) {
                        addCurrentItem(ItemType.Equip, id, num);
                    } else {
                        addCurrentItem(ItemType.Potions, id, num);
                    }
                    // Marks that the first pet won materials, so the second pet skips its own
                    // material roll.
                    isMore = true;
                }
            }
            //宠物2
            if (petSelect2 != "-1") {
                UserPetData pdata = DataRead.getInstance().getPetManager().getUserPetData(int.Parse(petSelect2));
                int maxGold = pdata.level;
                int gold = UnityEngine.Random.Range(maxGold * 24, maxGold * 48);
                addCurrentItem(ItemType.Gold, 0, gold);

                // Runs only when the first pet won no materials, so at most one material or potion
                // award comes from the two pets.
                if (!isMore) {
                    int ra = UnityEngine.Random.Range(0, 100);
                    if (ra > 70) {//约30%的机率获得强化材料或药水
                        ra = UnityEngine.Random.Range(0, 100);
                        int[] ids;
                        bool isEquip = true;
                        if (ra > 50) {
                            ids = DataRead.getInstance().getEquipDataManager().getEquipTypeIdList(EquipType.Strengthen);
                            isEquip = false;
                        } else {
                            ids = DataRead.getInstance().getPotionsDataManager().getAllPotionsIds();
                        }
                        int length = ids.Length;
                        int index = UnityEngine.Random.Range(0, length);
                        int id = ids[index];
                        int num = UnityEngine.Random.Range(1, maxGold);
                        if (!isEquip) {
                            addCurrentItem(ItemType.Equip, id, num);
                        } else {
                            addCurrentItem(ItemType.Potions, id, num);
                        }
                    }
                }
            }
            // The start time is server-adjusted, matching the clock that breakOffWork and
            // remainingTime compare against.
            workStartTime = DataRead.getInstance().getOtherDataManager().timeData.getTimeStamp();
            workStatus = TreasureStatus.Working;
            // Saved so the rolled rewards survive a restart while the hunt runs.
            saveCurrentAwards();
            return true;
        }
        return false;
    }
    //中断投资
    public bool breakOffWork() {
        // Without server time, or when not Working, nothing changes and false is returned.
        if (DataRead.getInstance().getOtherDataManager().timeData.isGetSeverTime) {
            if (workStatus == TreasureStatus.Working) {
                // Only the gold entry is paid out; other current awards are not granted here.
                int gold = getCurrentItem(ItemType.Gold, 0);
                int time = DataRead.getInstance().getOtherDataManager().timeData.getTimeStamp() - workStartTime;
                // Stopping within 30 minutes forfeits all gold.
                if (time <= WORK_MIN_TIME) {
                    time = 0;
                }
                // Gold scales with elapsed time over 21600 seconds; for example, 5000 gold after
                // 10800 seconds gives 2500.
                gold = (int)(gold * (time / (float)WORK_GAP_TIME));
                // Gold goes to the player at once and also into history, which is saved right
                // away.
                DataRead.getInstance().AddResource(ItemType.Gold, 0, gold);
                addHistoryItem(ItemType.Gold, 0, gold);
                saveHistoryAwards();
                workStatus = TreasureStatus.Free;
                //任务检查 完成一次寻宝
                MissionManager.addMissionProgress(TaskType.Finish_Xunbao, 1);
                return true;
            }
            return false;
        }
        return false;
    }
    //投资完成
    public bool workOver() {
        // Pays only when the status is Settlement; startWork and breakOffWork write only Working
        // and Free.
        if (workStatus == TreasureStatus.Settlement) {
            foreach (var item in currentAwards) {
                // Grants each rolled award at full amount and mirrors it into history.
                DataRead.getInstance().AddResource(item.Value.itemType, item.Value.itemId, item.Value.num);
                addHistoryItem(item.Value.itemType, item.Value.itemId, item.Value.num);
            }
            saveHistoryAwards();
            workStatus = TreasureStatus.Free;
            return true;
        }
        return false;
    }

    private int workStartTime {
        get {
            return TactilePlayerData.GetInt("treasure_workStartTime", 0);
        }
        set {
            TactilePlayerData.SetInt("treasure_workStartTime", value);
        }
    }

    public int remainingTime {
        get {
            // Returns -1 with no server time, or else the seconds left until start plus 21600,
            // never below 0; for example, 3600 seconds in gives 18000.
            if (DataRead.getInstance().getOtherDataManager().timeData.isGetSeverTime) {
                int nowTime = DataRead.getInstance().getOtherDataManager().timeData.getTimeStamp();
                int endTime = workStartTime + WORK_GAP_TIME;
                int remainingTime = endTime - nowTime;
                if (remainingTime >= 0) {
                    return remainingTime;
                } else {
                    return 0;
                }
            }
            return -1;
        }
    }
    public TreasureStatus workStatus {
        get {
            // Stored as an int with default 0, so a fresh player reads as Free.
            return (TreasureStatus)TactilePlayerData.GetInt("treasure_workStatus", 0);
        }
        set {
            TactilePlayerData.SetInt("treasure_workStatus", (int)value);
        }
    }

    private void addCurrentItem(ItemType itemType, int itemId, int num) {
        // Creates a zero-count entry on first use, then adds num, so repeated calls for one key
        // accumulate.
        if (!currentAwards.ContainsKey(ItemData.getKey(itemType, itemId))) {
            ItemData _idata = ItemData.getItem(itemType, itemId, 0);
            currentAwards[_idata.getKey()] = _idata;
        }
        ItemData idata = currentAwards[ItemData.getKey(itemType, itemId)];
        idata.num = idata.num + num;
    }
    private void addHistoryItem(ItemType itemType, int itemId, int num) {
        if (!historyAwards.ContainsKey(ItemData.getKey(itemType, itemId))) {
            ItemData _idata = ItemData.getItem(itemType, itemId, 0);
            historyAwards[_idata.getKey()] = _idata;
        }
        ItemData idata = historyAwards[ItemData.getKey(itemType, itemId)];
        // Applies the same accumulate-by-key rule as addCurrentItem, but to lifetime totals.
        idata.num = idata.num + num;
    }

    public int getCurrentItem(ItemType itemType, int itemId = 0) {
        string key = ItemData.getKey(itemType, itemId);
        // Unknown keys give 0 rather than throwing.
        if (currentAwards.ContainsKey(key)) {
            return currentAwards[key].num;
        }
        return 0;
    }
    public int getHistoryItem(ItemType itemType, int itemId = 0) {
        string key = ItemData.getKey(itemType, itemId);
        if (historyAwards.ContainsKey(key)) {
            return historyAwards[key].num;
        }
        return 0;
    }

    public enum TreasureStatus {
        Free,       //空闲
        Working,    //投资中
        Settlement  //奖励结算中
    }
}
