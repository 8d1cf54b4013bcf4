/*
 * Loads the stage table and the player's saved clear records, and answers stage, star and unlock
 * queries. The constructor reads saved records first. Then, for each row, it fills a PassData,
 * indexes it by id and by level, maps each reward item id to the stages that drop it, and raises
 * the highest cleared level per difficulty. Clear records live in a difficulty-to-level-to-star
 * map that setClear updates and writes back to player storage in full.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PassDataManager {
    private const string PassSaveKey = "userPassData";

    private Dictionary<int, PassData> _idMap;
    private Dictionary<int, PassData> _levelMap;

    /// <summary>
    /// Highest cleared level for difficulties 0 to 2, starting at 1; other difficulty keys are
    /// absent, so indexing them throws.
    /// </summary>
    private Dictionary<int, int> _difficultyPassMaxLevelDic;
    //掉落表map
    private Dictionary<int, List<PassData>> _dropDic;
    //用户通关记录
    private Dictionary<int, Dictionary<int, int>> _userPassDic;

    public PassDataManager(Hashtable data) {
        _idMap = new Dictionary<int, PassData>();
        _levelMap = new Dictionary<int, PassData>();
        _difficultyPassMaxLevelDic = new Dictionary<int, int>();

        _dropDic = new Dictionary<int, List<PassData>>();

        // Must run before the row loop, which calls isClear on the loaded records.
        getUserPassData();
        for (int i = 0; i < 3; i++) {
            _difficultyPassMaxLevelDic[i] = 1;
        }
        int index = 0;
        foreach (DictionaryEntry objDic in data) {
            Hashtable objDicValue = ObjectConvertor<object>.Object2Hashtable(objDic.Value);
            PassData obj = new PassData();
            Type t = obj.GetType();

            // Parsed before the field loop because reward parsing depends on it, whatever order
            // the row's keys come in.
            int levelType = int.Parse(objDicValue["levelType"].ToString());

            foreach (DictionaryEntry item in objDicValue) {
                String key = item.Key.ToString();
                if (item.Key.ToString() == "reward") {
                    //把字符串转换成对象
                    string[] objs = item.Value as string[];
                    obj.reward = new PassReward[objs.Length];
                    for (int i = 0; i < objs.Length; i++) {
                        string[] strValues = objs[i].Split(':');
                        PassReward pr = new PassReward();
                        // For level types 3, 4 and 5 a reward string holds only an equip id before
                        // the first colon; number and rate stay 0.
                        if(levelType == 3) {
                            pr.type = ItemType.Equip;
                            pr.itemId = strValues[0];
                        } else if(levelType == 5) {
                            pr.type = ItemType.Equip;
                            pr.itemId = strValues[0];
                        } else if(levelType == 4) {
                            pr.type = ItemType.Equip;
                            pr.itemId = strValues[0];
                        } else {
                            // Other types use "type:itemId:number:rate"; for example,
                            // "1:1001:5:30" gives type 1, item "1001", number 5 and rate 30.
                            pr.type = (ItemType)int.Parse(strValues[0]);
                            pr.itemId = strValues[1];
                            pr.number = int.Parse(strValues[2]);
                            pr.rate = int.Parse(strValues[3]);
                        }
                        obj.reward[i] = pr;
                    }
                } else if (item.Key.ToString() == "floorSet") {
                    obj.setFloorSet(ObjectConvertor<object>.Object2ListObject(item.Value));
                } else {
                    // Remaining keys must match public PassData field names and types.
                    t.GetField(item.Key.ToString()).SetValue(obj, item.Value);
                }
            }
            _idMap[obj.id] = obj;
            _levelMap[obj.levelID] = obj;

            // Each reward id must parse as an int; a pass listing the same id twice is added to
            // that list twice.
            foreach(var re in obj.reward) {
                int key = int.Parse(re.itemId);
                if (!_dropDic.ContainsKey(key)) {
                    _dropDic[key] = new List<PassData>();
                }
                _dropDic[key].Add(obj);
            }

            for (int i = 0; i < 3; i++) {
                if (isClear(obj.levelID, i) && _difficultyPassMaxLevelDic[i] < obj.levelID) {
                    _difficultyPassMaxLevelDic[i] = obj.levelID;
                }
            }
        }
    }

    private void saveUserPassData() {
        List<string> strList = new List<string>();
        foreach (var difficulty in _userPassDic) {
            foreach (var levelStar in difficulty.Value) {
                // Each record becomes "difficulty-level-star", for example "1-12-3", and the set
                // is stored as a JSON string list.
                strList.Add(difficulty.Key + "-" + levelStar.Key + "-" + levelStar.Value);
            }
        }
        string passStrs = JsonConvertor<List<string>>.Object2Json(strList);
        TactilePlayerData.SetString(PassSaveKey, passStrs);
    }
    private void getUserPassData() {
        string passStrs = TactilePlayerData.GetString(PassSaveKey);
        _userPassDic = new Dictionary<int, Dictionary<int, int>>();
        if (passStrs != null && passStrs.Length > 0) {
            List<string> strList = JsonConvertor<string>.Json2ObjectGroup(passStrs);
            foreach (var str in strList) {
                // Reverses saveUserPassData's format; with no saved string the map stays empty.
                string[] did = str.Split('-');
                int difficult = int.Parse(did[0]);
                int level = int.Parse(did[1]);
                int star = int.Parse(did[2]);
                setUserPassData(difficult, level, star);
            }
        }
    }
    private void setUserPassData(int difficult, int level, int star = 0) {
        if (!_userPassDic.ContainsKey(difficult)) {
            _userPassDic.Add(difficult, new Dictionary<int, int>());
        }
        if (!_userPassDic[difficult].ContainsKey(level)) {
            _userPassDic[difficult].Add(level, star);
        } else {
            // An existing star value is overwritten even if the new one is lower.
            _userPassDic[difficult][level] = star;
        }
    }

    //装备id查询关卡
    public List<PassData> getEquipIdDropPass(int equipId) {
        if (_dropDic.ContainsKey(equipId)) {
            return _dropDic[equipId];
        }
        return new List<PassData>();
    }

    public PassData getPassDataByLevelID(int levelId) {
        if (_levelMap.ContainsKey(levelId)) {
            return _levelMap[levelId];
        }
        return null;
    }

    public int getLevelStar(int levelId, int difficultyLevel) {
        if (isClear(levelId, difficultyLevel)) {
            return _userPassDic[difficultyLevel][levelId];
        }
        return 0;
    }

    public bool isCanBattle(int levelId, int difficultyLevel) {
        // A stage is open once it or its lastLevel is cleared on that difficulty; an uncleared
        // levelId must exist in the table.
        if (isClear(levelId, difficultyLevel) || isClear(getPassDataByLevelID(levelId).lastLevel, difficultyLevel)) {
            return true;
        }
        return false;
    }

    public bool isClear(int levelId, int difficultyLevel) {
        // Any record counts as cleared, including a star value of 0.
        if (_userPassDic.ContainsKey(difficultyLevel) && _userPassDic[difficultyLevel].ContainsKey(levelId)) {
            return true;
        }
        return false;
    }
    public void setClear(int levelId, int difficultyLevel, int star) {
        setUserPassData(difficultyLevel, levelId, star);
        // difficultyLevel must be 0 to 2, the only seeded keys.
        if (_difficultyPassMaxLevelDic[difficultyLevel] < levelId) {
            _difficultyPassMaxLevelDic[difficultyLevel] = levelId;
        }

        // Rewrites every record, not just this one.
        saveUserPassData();
    }

    public int getDifficultyPassMaxLevel(int difficultyLevel) {
        return _difficultyPassMaxLevelDic[difficultyLevel];
    }
}
