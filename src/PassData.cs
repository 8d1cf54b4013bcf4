/*
 * Defines a stage row, its rewards and its per-floor enemy lineups. PassDataManager fills the
 * plain fields by reflection and calls setFloorSet for the floor list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FloorData {
    public int[] enemys;
    public int floorIndex;

    public FloorData() {

    }
}

public class PassReward {
     public ItemType type;
    public string itemId;
    public int number;
    public int rate;
}

public class PassData {
    public int id;
    public int levelID;
    public int levelType;
    public string levelName;
    public string[] enemys;
    public int lastLevel;
    public int music;
    public int backGround;
    public PassReward[] reward;
    public int delEnergy;
    public int stoneNum;

    /// <summary>
    /// Filled only by setFloorSet from the floorSet table entry.
    /// </summary>
    public List<FloorData> floorEnemys;
    public string[] dropPro1;
    public string[] dropPro2;
    public string[] dropPro3;

    public PassData() { }

    public void setFloorSet(object[] floorObjs) {
        int length = floorObjs.Length;
        // A new list replaces any earlier one, so calling this again does not append.
        floorEnemys = new List<FloorData>();
        for (int i = 0; i < length; i++) {
            object obj = floorObjs[i];
            FloorData data = new FloorData();
            Hashtable objDic = ObjectConvertor<object>.Object2Hashtable(obj);
            // Always six slots read from keys enemy1 to enemy6; a missing key reads as null from
            // the Hashtable, which Convert.ToInt32 turns into 0.
            data.enemys = new int[6];
            data.enemys[0] = Convert.ToInt32(objDic["enemy1"]);
            data.enemys[1] = Convert.ToInt32(objDic["enemy2"]);
            data.enemys[2] = Convert.ToInt32(objDic["enemy3"]);
            data.enemys[3] = Convert.ToInt32(objDic["enemy4"]);
            data.enemys[4] = Convert.ToInt32(objDic["enemy5"]);
            data.enemys[5] = Convert.ToInt32(objDic["enemy6"]);
            data.floorIndex = Convert.ToInt32(objDic["floorIndex"]);
            floorEnemys.Add(data);
        }
    }
}
