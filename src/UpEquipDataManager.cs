/*
 * Reads the upgrade table into per-level, per-quality experience costs and per-level attribute
 * percentages, and answers level and experience questions for MyEquip. It also keeps the upgrade
 * panel state: the id of the equipment being upgraded, the cell it came from, and four material
 * slots. Each is mirrored to player data on every change and reloaded in the constructor. Upgrade
 * slots sit in the grid right after the backpack cells, so slot i has index gridTotal plus i.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 装备升级管理器
/// </summary>
public class UpEquipDataManager {

    private int _maxLevel;
    //升级所需要的经验存放在字典中
    private Dictionary<string, int> _upEquipExpDic;
    private Dictionary<int, int> _addProDic;


    //目前要升级的装备key
    private const string selectUpEquipIdKey = "selectUpEquipId";
    //当前升级的装备原始属于哪里
    private const string oldIndexKey = "selectOldIndex";
    //升级栏位的存储key前缀
    private const string upSoltKeys = "upSolts";
    //空位的key
    private const string soltDefaultKey = BackpackManager.BackDefaultKey;

    private string selectUpEquipId = soltDefaultKey;
    private int selectOldIndex = -1;


    public UpEquipDataManager(Hashtable data) {
        _upEquipExpDic = new Dictionary<string, int>();
        _addProDic = new Dictionary<int, int>();
        _maxLevel = 1;
        foreach (DictionaryEntry entry in data) {
            Hashtable entryHash = ObjectConvertor<System.Object>.Object2Hashtable(entry.Value);
            // Each row gives a level lv, its attribute percentage addPro, and one cost column per
            // quality, named 1 to 6; the highest lv seen becomes the maximum level.
            int level = System.Convert.ToInt32(entryHash["lv"]);
            int addPro = System.Convert.ToInt32(entryHash["addPro"]);
            _addProDic[level] = addPro;
            if (_maxLevel < level) {
                _maxLevel = level;
            }
            for (int i = 1; i <= 6; i++) {
                // Costs are keyed as level_quality, so level 3 quality 2 becomes 3_2;
                // getLevelUpExp builds the same form.
                string key = level.ToString() + "_" + i.ToString();
                _upEquipExpDic[key] = System.Convert.ToInt32(entryHash[i.ToString()]);
            }
        }
        //初始化4个升级栏位
        upSolts = new string[] { soltDefaultKey, soltDefaultKey, soltDefaultKey, soltDefaultKey };
        selectUpEquipId = TactilePlayerData.GetString(selectUpEquipIdKey, soltDefaultKey);
        selectOldIndex = TactilePlayerData.GetInt(oldIndexKey, -1);
        for (int i = 0; i < 4; i++) {
            upSolts[i] = TactilePlayerData.GetString(upSoltKeys + i, soltDefaultKey);
        }
    }

    //获取某个等级升级所需要的经验
    public int getLevelUpExp(int quality, int level) {
        // Levels above the maximum are clamped, so asking past the table returns the top level's
        // cost. A quality outside 1 to 6 or a level below 1 has no key, and the indexer throws.
        if (level > _maxLevel) {
            level = _maxLevel;
        }
        string key = level.ToString() + "_" + quality.ToString();
        return _upEquipExpDic[key];
    }

    //最大等级和等级上限
    public int getMaxLevel() {
        return _maxLevel;
    }


    //根据质量和升级数计算总经验
    public int getTotalUpExp(int quality, int lv) {
        if (lv > _maxLevel) {
            lv = _maxLevel;
        }
        int total = 0;
        // Sums the costs for levels 1 to lv, and lv 0 or below gives 0; costs 50 and 80 give 130
        // for lv 2.
        for (int i = 1; i <= lv; i++) {
            total += getLevelUpExp(quality, i);
        }
        return total;
    }

    //目的是经验与属性的转换，随着经验的增加，属性值也会增加
    //根据升级数来设定,属性值的加成
    public int getAddPro(int level) {
        if (level > _maxLevel) {
            level = _maxLevel;
        }
        return _addProDic[level];
    }

    //根据经验和品质，来获取对应的等级
    public int getLevel(int quality, int totalUpExp) {
        // Subtracts each level's cost in turn, starting at level 1, and moves up while the
        // remainder stays at or above zero, stopping at the maximum level. Example with costs 50,
        // 80 and 100 and a maximum above 3: 140 passes 50 and 80, fails at 100, and gives level 3.
        int nowLevel = 1;
        while (true) {
            int needExp = this.getLevelUpExp(quality, nowLevel);
            totalUpExp -= needExp;
            if (totalUpExp >= 0) {
                nowLevel++;
                if (nowLevel >= _maxLevel) {
                    break;
                }
            } else {
                break;
            }
        }
        return nowLevel;
    }

    /// <summary>
    /// Both values are saved at once, so the pending upgrade item survives a restart.
    /// </summary>
    public void setNeedUpEquipId(string equipId, int oldIndex) {
        selectUpEquipId = equipId;
        selectOldIndex = oldIndex;
        TactilePlayerData.SetString(selectUpEquipIdKey, selectUpEquipId);
        TactilePlayerData.SetInt(oldIndexKey, selectOldIndex);
    }
    //这个是查询某个位置是="Slot"，精灵图为空
    public string needUpEquipId {
        get {
            return selectUpEquipId;
        }
    }

    //这个是查询
    public int needUpEquipOldIndex {
        get {
            return selectOldIndex;
        }
    }

    //将升级面板中的全部放回原来的位置
    public void allPutInOldIndex() {
        DataRead data = DataRead.getInstance();
        // The item goes back to the backpack if it came from there. If it came from a worn cell,
        // it is put back on the character, and it goes to the backpack when that call returns
        // false.
        if (BackpackManager.isInBackpack(needUpEquipOldIndex)) {
            data.getBackpackManager().putIn(needUpEquipId, -1, 1);
            //索引位置在背包里面
        } else if (BackpackManager.isPlayerWearEquipIndex(needUpEquipOldIndex)) {
            //索引位置的装备已经放在小人的身上
            EquipType equipType = BackpackManager.getPlayerWearEquipTypeByIndex(needUpEquipOldIndex);
            if (!InvertroyManager.characterPutInEquip(data.getUpEquipDataManager().needUpEquipId, equipType)) {
                data.getBackpackManager().putIn(needUpEquipId, -1, 1);
            }
        }
        clearNeedUpEquipId();//清除旧位置

        //清除4个升级位置
        for (int i = 0; i < 4; i++) {
            if (!isEmpty(i)) {
                //存在机读装备
                string equipId = getUpSoltsValue(i);
                // Each filled material slot goes back into the backpack and is then reset to
                // empty.
                data.getBackpackManager().putIn(equipId, -1, 1);
                clearSoltValue(i);
            }
        }
    }

    public void clearNeedUpEquipId() {
        setNeedUpEquipId(soltDefaultKey, -1);
    }

    private string[] upSolts;

    public string getUpSoltsValue(int soltIndex) {
        // Out-of-range slot indexes fall back to slot 0, here and in the other slot methods.
        if (soltIndex < 0 || soltIndex >= 4) {
            soltIndex = 0;
        }
        return upSolts[soltIndex];
    }

    public string getUpSoltsValueByIndex(int index) {
        int soltIndex = getSoltIndex(index);
        return getUpSoltsValue(soltIndex);
    }

    //放入升级装备的位置
    public void setUpSoltsValue(int soltIndex, string equipId) {
        if (soltIndex < 0 || soltIndex >= 4) {
            soltIndex = 0;
        }
        upSolts[soltIndex] = equipId;
        // Each slot is saved under upSolts followed by its index, for example upSolts2.
        TactilePlayerData.SetString(upSoltKeys + soltIndex, equipId);
    }

    public bool isEmpty(int soltIndex) {
        if (soltIndex < 0 || soltIndex >= 4) {
            soltIndex = 0;
        }
        return upSolts[soltIndex] == soltDefaultKey;
    }

    //判断装备空位是否已满
    public bool isFull() {
        for (int i = 0; i < 4; i++) {
            if (upSolts[i] == soltDefaultKey) {
                return false;
            }
        }
        return true;
    }

    //判断某个装备是否已经在升级栏位中
    public bool isInUpSolt(string equipId) {
        for (int i = 0; i < 4; i++) {
            if (upSolts[i] == equipId) {
                return true;
            }
        }
        return false;
    }

    //清除装备升级的位置信息
    public void clearSoltValue(int soltIndex = -1) {
        //如果置顶了一个位置
        if (soltIndex != -1) {
            if (soltIndex < 0 || soltIndex >= 4) {
                soltIndex = 0;
            }
            setUpSoltsValue(soltIndex, soltDefaultKey);
        }
        //否则清除4个空位
        else {
            for (int i = 0; i < 4; i++) {
                setUpSoltsValue(i, soltDefaultKey);
            }
        }
    }
    //判断某个格子是不是装备升级格子
    public bool isUpSoltsIndex(int index) {
        // Grid indexes gridTotal to gridTotal plus 3 are the four upgrade slots; with a grid of 20
        // these are 20 to 23.
        if (index >= BackpackManager.getBackPackCount() && index < BackpackManager.getBackPackCount() + 4) {
            return true;
        }
        return false;
    }
    //判断某个名称是否是升级面板中的格子--根据面板上具体的名称来定，
    public bool isTargetEquipSlot(string name) {
        return name == (1000 - 1).ToString();
    }
    //将装备转成经验值
    public int getAddExp() {
        int addExp = 0;
        for (int i = 0; i < 4; i++) {
            string equipId = upSolts[i];
            // Sums convertExp over the filled slots, so each filled slot must name an owned
            // equipment record.
            if (equipId != soltDefaultKey) {
                MyEquip equip = DataRead.getInstance().getEquipDataManager().getMyEquip(equipId);
                //累加经验
                addExp += equip.convertExp;
            }
        }
        return addExp;
    }

    //获取索引
    public int getIndexBySoltIndex(int soltIndex) {
        // getIndexBySoltIndex and getSoltIndex are inverses: slot 1 with a grid total of 20 maps
        // to 21 and back.
        return BackpackManager.getBackPackCount() + soltIndex;
    }

    public int getSoltIndex(int index) {
        return index - BackpackManager.getBackPackCount();
    }
}
