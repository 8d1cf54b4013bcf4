/*
 * Keeps the player's backpack as a dictionary from item key to Backpack entry. A second index maps
 * each typeId (type name, a space, then id) to the keys that share it. The entries are persisted
 * as a JSON list of per-item JSON strings. The constructor loads both dictionaries from stored
 * data, and putIn and takeOut change counts, add or drop entries in both dictionaries together,
 * and save after each change. Static helpers map grid indexes: 0 up to the grid total are backpack
 * cells, 10000 to 10004 are worn-equipment cells offset by EquipType, and 10005 is the strengthen
 * index.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;
/// <summary>
/// 外界的背包管理器
/// 
/// </summary>
public class BackpackManager {
    /// <summary>
    /// 背包的数据的第一首存储
    /// </summary>
    private const string backSaveKey = "backPackList";
    //空位的key
    public const string BackDefaultKey = "Slot";

    //装备类型开始的索引

    private const int Back_EquipType_StartIndex = 10000;

    //原来背包中的item数据中所存储的装备ID,现在背包中的装备的属性
    private Dictionary<string, Backpack> _backPackDic;
    //以装备种类，和装备的ID
    private Dictionary<string, List<string>> _backPackIdDic;

    public BackpackManager() {
        getBackPackList();
    }


    /// <summary>
    /// 背包4*5总共装备的数量
    /// </summary>
    public static int getBackPackCount() {
        return MySettings.gridTotal;
    }

    /// <summary>
    /// 小人身上的装备
    /// </summary>
    public static bool isPlayerWearEquipIndex(int index) {
        // The worn range is the start index 10000 through 10004, five cells;
        // getPlayerWearEquipTypeByIndex reverses the offset to get the type.
        if (index >= Back_EquipType_StartIndex && index <= 10004) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获取/小人身上的装备，按照各自的装备部位
    /// </summary>
    public static int getPlayerWearEquipIndex(EquipType equipType) {
        // Example: an EquipType whose numeric value is 2 maps to 10002, and subtracting the same
        // start gives the type back.
        return Back_EquipType_StartIndex + (int)(equipType);
    }

    /// <summary>
    /// 升级4个坑
    /// </summary>
    public static int getStrengthenEquipIndex() {
        return 10005;
    }

    /// <summary>
    /// 根据索引获取装备的类型
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static EquipType getPlayerWearEquipTypeByIndex(int index) {
        if (isPlayerWearEquipIndex(index)) {
            return (EquipType)(index - Back_EquipType_StartIndex);
        }
        return EquipType.none;
    }
    /// <summary>
    /// 判断某个索引是否居住在背包中
    /// </summary>
    public static bool isInBackpack(int index) {
        // Backpack cells run from 0 to gridTotal minus 1, so negative indexes such as the -1 used
        // for no old index fall outside.
        if (index >= 0 && index < getBackPackCount()) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 保存背包数据
    /// </summary>
    private void saveBackPackList() {
        // Each entry is serialised to its own JSON string, and the list of strings is then
        // serialised again, so the stored value is JSON holding JSON strings; getBackPackList
        // undoes both layers.
        List<string> strList = new List<string>();
        foreach (var entry in _backPackDic) {
            strList.Add(entry.Value.jsonGet()); 
        }
        string val = JsonConvertor<List<string>>.Object2Json(strList);
        TactilePlayerData.SetString("backPackList", val);
    }
    /// <summary>
    /// 获取背包列表
    /// </summary>
    private void getBackPackList() {
        // Both dictionaries are rebuilt from scratch, and with no stored value the backpack starts
        // empty.
        string val = TactilePlayerData.GetString("backPackList", null);

        _backPackDic = new Dictionary<string, Backpack>();
        _backPackIdDic = new Dictionary<string, List<string>>();
        if (val != null && val.Length > 0) {
            List<string> strList = JsonConvertor<string>.Json2ObjectGroup(val);
            foreach (string str in strList) {
                Backpack itemData = JsonSerializer.HashtableToObject<Backpack>(str.hashtableFromJson());
                // A later entry with the same key overwrites an earlier one in the main
                // dictionary, while the typeId index gets the key appended for every stored entry.
                _backPackDic[itemData.key] = itemData;
                string typeId = itemData.typeId;
                if (!_backPackIdDic.ContainsKey(typeId)) {
                    _backPackIdDic[typeId] = new List<string>();
                }
                _backPackIdDic[typeId].Add(itemData.key);
            }
        }
    }

    public bool isEmpty() {
        return _backPackDic.Count == 0;
    }

    /// <summary>
    /// 获取指定键key-装备ID的值,
    /// 获取背包的信息
    /// </summary>
    public Backpack getBackInfo(string key) {
        // Returns a fresh object carrying the requested key. When the key is unknown, count, type
        // and id stay at their defaults of 0, so callers get a zero-count entry instead of null.
        Backpack data = new Backpack();
        data.key = key;
        if (_backPackDic.ContainsKey(key)) {
            Backpack exitData = _backPackDic[key];
            data.count = exitData.count;
            data.itemType = exitData.itemType;
            data.id = exitData.id;

        }  
        return data;
    }
    //如果有能够直接升级的装备，那么给出反馈
    public bool isHasCanUpEquip() {
        foreach (var entry in _backPackDic) {
            //判断是否直接升级的装备
            if (entry.Value.itemType == ItemType.Equip && entry.Value.myEquip.getEquipData().equipType != EquipType.Strengthen && entry.Value.myEquip.getEquipData().quality>1) {
                return true;
            }
        }
        return false;
    }

    //获取背包中所拥有的装备列表
    public List<string> getAllEquipIdList() {
        List<string> strList = new List<string>();

        foreach (var entry in _backPackDic) {
            strList.Add(entry.Key.ToString());
        }
        return strList;
    } 
    //查询背包中已经有的装备，存储的Key值
    public int getInBackPackCount() {
        return _backPackDic.Count;
    }
    //获取背包的空位个数
    public int getEmptyCount() {
        // Free cells are the grid total minus the number of distinct keys, since each key takes
        // one cell however large its count.
        return BackpackManager.getBackPackCount() - getInBackPackCount();
    }

    public bool hasEmpty() {
        return getEmptyCount() != 0;
    }

    //获取背包中的数据
    public List<Backpack> getAllBackInfoList() {
        List<Backpack> strList = new List<Backpack>();
        foreach (var entry in _backPackDic) {
            // Clones are returned, so callers changing them do not touch the stored entries.
            strList.Add(entry.Value.getClone());
        }
        return strList;
    }

    /// <summary>
    /// 根据类型，和物品的ID获取物品的列表
    /// </summary>
    public List<string> getPropListById(ItemType itemType, int id) {
        string typeId = itemType.ToString() + " " + id;
        if (_backPackIdDic.ContainsKey(typeId)) {
            // Returns the stored list itself, so callers see later changes to it; the empty
            // fallback is a new list on each call.
            return _backPackIdDic[typeId];
        }
        return new List<string>();
    }

    /// <summary>
    /// 根据类型，和物品的ID获取物品的数量
    /// </summary>
    public int getPropCount(ItemType itemType, int id) {
        List<string> keyList = getPropListById(itemType, id);
        if (keyList.Count == 0) {
            return 0;
        }
        int count = 0;
        // Sums counts over every key in the type and id group; for example, two keys holding 3 and
        // 4 give 7.
        foreach (string key in keyList) {
            count += getPropCount(key);
        }
        return count;
    }

    /// <summary>
    /// 根据Key来获取物品的数量,装备ID
    /// </summary>
    /// <returns></returns>
    public int getPropCount(string key) {
        if (_backPackDic.ContainsKey(key)) {
            return _backPackDic[key].count;
        }
        return 0;
    } 

    /// <summary>
    /// 为背包添加或增加物品
    /// </summary>
    /// <param name="id">默认为-1</param>
    public int putIn(string key, int id = -1, int count = 1, ItemType itemType = ItemType.Equip) {
        //如果背包中已经有对应模型名称的物品，即放入到升级的背包中
        if (_backPackDic.ContainsKey(key)) {
            //获取背包中已有的装备
            Backpack back = _backPackDic[key];
            //这是从背包中获取了已有的历史数据，与拾取的携带的物品的type值不相同
            if (back.itemType != itemType) {

                // Returns -2 only when the stored entry has a different item type but the same id.
                // In every other case the count is added to the existing entry whatever its type.
                if (id == back.id) {
                    return -2;
                }
            }
            // Returns the new total; for example, 2 already held plus 3 picked up gives 5.
            back.count += count;
            saveBackPackList();
            return back.count;
        } else {
            //如果背包中没有对应模型的装备
            //如果有空输
            if (hasEmpty()) {
                Backpack itemData = new Backpack();
                itemData.key = key;
                itemData.count = count;
                itemData.itemType = itemType;
                itemData.id = id;
                if (itemType == ItemType.Equip) {
                    // For equipment, the id is replaced by the table id of the owned equipment
                    // found through myEquip, so the id argument is kept only for other item types.
                    itemData.id = itemData.myEquip.getEquipData().id;
                }
                //初始化-默认的背包装备属性
                _backPackDic[key] = itemData;

                if (!_backPackIdDic.ContainsKey(itemData.typeId)) {
                    _backPackIdDic[itemData.typeId] = new List<string>();
                }
                //紧接着将背包中的装备放入到的装备存储的相应的格子数为inKeyList中，也就是说背包的树的相关特征的属性中的数字大了1个
                _backPackIdDic[itemData.typeId].Add(itemData.key);
                //背包的形象永久实例化，下一次读取的时候背包的格子数还是原有的参数
                saveBackPackList();
                return count;
            } else {
                // -1 signals a full backpack, so callers can tell it apart from -2 and from a
                // positive count.
                return -1;
            }
        }
    }

    /// <summary>
    /// 默认为1个
    /// </summary>
    public int takeOut(string key, int count = 1, bool isDelete = false) {
        // Returns the requested count on success, -2 when the entry holds fewer than requested,
        // and -1 when the key is absent. For example, taking 2 from 5 leaves 3 and keeps the
        // entry, while taking 3 from 3 removes it.
        if (_backPackDic.ContainsKey(key)) {
            //获取对应的物品
            Backpack data = _backPackDic[key];
            //如果物品的值不小于请求输出的值
            if (data.count >= count) {
                //输出的物品就会伤，-对物品的属性进行重新的赋值
                data.count -= count;
                //如果物品数据为0，则不同也要移除
                ///物品的装备的数量变成了0，那么将物品的数量从背包中校出去--emmmm
                if (data.count == 0) {   //所有输出
                    // Reaching zero frees the cell and also removes the key from its typeId group,
                    // dropping the group once it is empty, so both dictionaries stay in step.
                    _backPackDic.Remove(key);
                    //清除装备
                    if (isDelete) {
                        // With isDelete, the owned equipment record and its stored data are
                        // removed as well, not just the backpack entry.
                        DataRead.getInstance().getEquipDataManager().delMyEquip(key);
                    }
                    //类型的KEY是由装备的类型（在装备的属性中）和装备的ID组成，
                    string typeId = data.typeId;
                    //根据装去的类型，和装备的ID抽出背包-物品种类在背包中所有的存储信息
                    var propKeyList = _backPackIdDic[typeId];
                    propKeyList.Remove(data.key);
                    //而现在要将固定的格子抛弃，例如这是一把枪，经过使用后，空的格子在背包中不再占用位置
                    if (propKeyList.Count == 0) {  //如果武器中已经没有装备
                        _backPackIdDic.Remove(typeId);
                        if (isDelete) {
                            DataRead.getInstance().getEquipDataManager().delMyEquip(key);
                        }
                        //输出的时候将装备的信息清除，同时返回清理的背包格子(以数字的形式减1，而不是拿到格子的实例)，防止背包中意外的出现空位
                    }
                }
                saveBackPackList();
                return count;
            } else {
                return -2;
            }
        } else {
            return -1;
        }
    }

    public void clearAll() {
        // Both dictionaries are emptied and the empty list is saved; owned equipment records are
        // not touched here.
        _backPackDic.Clear();
        _backPackIdDic.Clear();
        saveBackPackList();
    }


}
