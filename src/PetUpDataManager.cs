/*
 * Indexes pet upgrade rows by level and tracks the highest level seen; queries at or past that
 * level are clamped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PetUpDataManager {
    private Dictionary<int, PetUpData> _petUpDic;
    private int _maxLevel;

    public PetUpDataManager(Hashtable data) {
        _petUpDic = new Dictionary<int, PetUpData>();
        _maxLevel = 0;
        foreach(DictionaryEntry objDic in data) {
            Hashtable objDicValue = ObjectConvertor<object>.Object2Hashtable(objDic.Value);
            PetUpData obj = new PetUpData();
            Type t = obj.GetType();
            foreach(DictionaryEntry item in objDicValue) {
                String key = item.Key.ToString();
                t.GetField(item.Key.ToString()).SetValue(obj, item.Value);
            }
            _petUpDic[obj.level] = obj;
            // With an empty table _maxLevel stays 0.
            if(obj.level > _maxLevel) {
                _maxLevel = obj.level;
            }
        }
    }

    public int getPetUpCost(int level) {
        // At max level there is nothing left to pay, so cost is 0; below it every level must have
        // a row or the lookup throws.
        if (level >= _maxLevel) {
            return 0;
        }
        return _petUpDic[level].cost;
    }
    public PetUpData getPetUpData(int level) {
        // For example, with max 50, level 60 returns the level 50 row.
        if (level >= _maxLevel) {
            return _petUpDic[_maxLevel];
        }
        return _petUpDic[level];
    }
    public int getPetUpMaxLevel() {
        return _maxLevel;
    }
}
