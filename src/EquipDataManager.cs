/*
 * Builds lookup tables for the static equipment table and keeps the player's owned equipment. The
 * constructor fills each EquipData by reflection, indexes it by id, by model name and by the model
 * name with (Clone) appended, and groups it by EquipType. It then links fragments to their
 * equipment and loads the owned items. Owned items are MyEquip records keyed by a generated GUID
 * string. An ordered id list is stored encrypted with AES, while MyEquip stores each record
 * separately, so adding or deleting touches both.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// 单例管理器
/// 有指定的模型来进行索引-->找到索引表中的装备
/// 装备的数据管理植入xml
/// </summary>
public class EquipDataManager {
    /// <summary>
    /// 这是装备的索引表
    /// </summary>
    private Dictionary<int, EquipData> _idMap;//别名索引表
    private Dictionary<string, EquipData> _modelMap;//所有的装备字典
    private Dictionary<EquipType, List<EquipData>> _typeListDic;//装备类型的字典索引

    //私人的装备表（持久化指向了装备）-装备的属性表
    private List<string> _myEquipList;
    private Dictionary<string, MyEquip> _myEquipDic;

    /// <summary>
    /// 初始化装备管理，-载入数据表的管理
    /// </summary>
    /// <param name="data"></param>
    public EquipDataManager(Hashtable data) {
        //碎片
        List<EquipData> fragmentList = new List<EquipData>();

        _idMap = new Dictionary<int, EquipData>();
        _modelMap = new Dictionary<string, EquipData>();
        _typeListDic = new Dictionary<EquipType, List<EquipData>>();

        foreach (DictionaryEntry entry in data) {
            //按照一种数据格式进行解析，存储在内部
            Hashtable ht = ObjectConvertor<System.Object>.Object2Hashtable(entry.Value);
            EquipData equipData = new EquipData();
            var type = equipData.GetType();
            //赋值装备数据--反射出来装备的数据特征
            foreach (DictionaryEntry column in ht) {
                // Each column name must match a public field of EquipData, and its value must be
                // assignable to that field's type, since GetField and SetValue are used directly.
                var field = type.GetField(column.Key.ToString());
                field.SetValue(equipData, column.Value);
            }

            if (equipData.equipType == EquipType.Fragment) {
                fragmentList.Add(equipData);
            }
            //id是装备索引表的别名
            _idMap[equipData.id] = equipData;
            _modelMap[equipData.model] = equipData;
            //这是实例化的模型的产参数
            _modelMap[equipData.model + "(Clone)"] = equipData;

            if (!_typeListDic.ContainsKey(equipData.equipType)) {
                _typeListDic[equipData.equipType] = new List<EquipData>();
            }
            _typeListDic[equipData.equipType].Add(equipData);

        }

        // Runs after all rows are read, because a fragment may come before the equipment it points
        // to; the equipment's resolvedFragmentId then holds the fragment's id.
        foreach (EquipData equip in fragmentList) {
            if (_idMap.ContainsKey(equip.fragmentEquipId)) {
                _idMap[equip.fragmentEquipId].resolvedFragmentId = equip.id;
            }
        }
        //拿到所有装备的信息，自己身上所拥有的装备-
        getMyEquipListInit();
    }

    public List<EquipData> getEquipTypeList(EquipType equipType) {
        // Sorts the stored list in place by equipExp and returns it rather than a copy. A type
        // with no rows makes the indexer throw KeyNotFoundException.
        List<EquipData> data = _typeListDic[equipType];
        data.Sort();
        return data;
    }

    public int[] getEquipTypeIdList(EquipType equipType) {
        List<EquipData> data = getEquipTypeList(equipType);
        List<int> idList = new List<int>();

        for (int i = 0, l = data.Count; i < l; i++) {
            idList.Add(data[i].id);
        }
        return idList.ToArray();
    }

    /// <summary>
    /// 根据模型索引装备
    /// </summary>
    /// <param name="modelName"></param>
    /// <returns></returns>
    public EquipData getEquipDataByModel(string modelName) {
        if (_modelMap.ContainsKey(modelName)) {
            return _modelMap[modelName];
        }
        return null;
    }

    /// <summary>
    /// 根据ID来索引装备
    /// </summary>
    public EquipData getEquipDataById(int id) {
        if (_idMap.ContainsKey(id)) {
            return _idMap[id];
        }
        return null;
    }

    public MyEquip creatNewEquip(string modelName) {
        //MyEquip具体的属性的类-可按照原型装备克隆出来
        MyEquip equip = new MyEquip();
        //创建一个新的ID
        equip.Id = System.Guid.NewGuid().ToString();

        equip.upExp = 0;
        equip.star = 0;
        equip.equipModel = modelName;

        _myEquipDic[equip.Id] = equip;
        _myEquipList.Add(equip.Id);
        // The id is listed and the list is saved before the record itself, because saveMyEquipData
        // only writes a record whose id is already listed.
        saveMyEquipList();
        equip.saveMyEquipData();
        return equip;
    }

    /// <summary>
    /// 删除对应ID的装备，同时装备也从仓库中消失
    /// </summary>
    public void delMyEquip(string id) {
        if (_myEquipList.Contains(id)) {
            var myEquip = getMyEquip(id);
            if (myEquip != null) {
                myEquip.delMyEquipData();
            }
            _myEquipList.Remove(id);
            _myEquipDic.Remove(id);
            saveMyEquipList();
        }
    }

    /// <summary>
    /// 删除对应ID的装备
    /// </summary>
    public void delMyEquip(List<string> ids) {
        foreach (string id in ids) {
            if (_myEquipList.Contains(id)) {
                var myEquip = getMyEquip(id);
                if (myEquip != null) {
                    myEquip.delMyEquipData();
                }
                _myEquipList.Remove(id);
                _myEquipDic.Remove(id);
            }
        }
        // The list is saved once after all ids are handled, and ids that are not owned are
        // skipped.
        saveMyEquipList();
    }

    /// <summary>
    /// 获取已有的装备
    /// </summary>
    public MyEquip getMyEquip(string id) {
        if (_myEquipDic.ContainsKey(id)) {
            return _myEquipDic[id];
        }
        return null;
    }

    public bool hasMyEquipById(string id) {
        if (_myEquipList.Contains(id)) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 保存装备的数据
    /// </summary>
    private void saveMyEquipList() {
        string val = JsonConvertor<List<string>>.Object2Json(_myEquipList);
        val = AES.AESEncrypt(val);
        TactilePlayerData.SetString("myEquipList", val);
    }

    /// <summary>
    /// 开局的时候，初始化装备列表
    /// </summary>
    private void getMyEquipListInit() {
        string val = TactilePlayerData.GetString("myEquipList", null);
        _myEquipDic = new Dictionary<string, MyEquip>();
        if (val == null || val.Length == 0) {
            _myEquipList = new List<string>();
        } else {
            // The stored list is decrypted before parsing. Ids whose record is missing stay in the
            // list but get no dictionary entry, so getMyEquip returns null for them.
            val = AES.AESDecrypt(val);
            //装备的Id列表
            _myEquipList = JsonConvertor<string>.Json2ObjectGroup(val);

            for (int i = 0, length = _myEquipList.Count; i < length; i++) {
                string equipId = _myEquipList[i];
                MyEquip equip = MyEquip.getMyEquipData(equipId);
                if (equip != null) {
                    _myEquipDic[equipId] = equip;
                }
            }
        }
    }

    /// <summary>
    /// 清除所有的装备关于
    /// </summary>
    public void clearAll() {
        foreach (KeyValuePair<string, MyEquip> entry in _myEquipDic) {
            entry.Value.delMyEquipData();
        }
        _myEquipList.Clear();
        _myEquipDic.Clear();
        saveMyEquipList();
    }
}
