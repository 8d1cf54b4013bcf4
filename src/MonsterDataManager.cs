/*
 * Builds monster lookups from a table of rows: each row is copied field by field into a
 * MonsterData, then indexed by id and by model name. Lookups return null for unknown keys, and a
 * later row with the same id or model overwrites an earlier one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MonsterDataManager {
    private Dictionary<int, MonsterData> _idMap;
    private Dictionary<string, MonsterData> _modelMap;

    public MonsterDataManager(Hashtable data) {
        _idMap = new Dictionary<int, MonsterData>();
        _modelMap = new Dictionary<string, MonsterData>();
        foreach (DictionaryEntry objDic in data) {
            Hashtable objDicValue = ObjectConvertor<object>.Object2Hashtable(objDic.Value);
            MonsterData obj = new MonsterData();
            Type t = obj.GetType();
            foreach (DictionaryEntry item in objDicValue) {
                String key = item.Key.ToString();
                // Each row key must name a public MonsterData field with a matching value type, or
                // GetField yields null or SetValue throws.
                t.GetField(item.Key.ToString()).SetValue(obj, item.Value);
            }
            _idMap[obj.id] = obj;
            _modelMap[obj.model] = obj;
            // Unity names instantiated objects "<name>(Clone)", so this lets a spawned monster's
            // object name resolve to the same data.
            _modelMap[obj.model + "(Clone)"] = obj;
        }
    }

    public MonsterData getMonsterDataByModel(string modelName) {
        if (_modelMap.ContainsKey(modelName)) {
            return _modelMap[modelName];
        }
        return null;
    }

    public MonsterData getMonsterDataById(int id) {
        if (_idMap.ContainsKey(id)) {
            return _idMap[id];
        }
        return null;
    }
}
