/*
 * Turns a Hashtable of group keys, each holding an array of row tables, into BlackMarketData lists
 * per group. It also indexes every row by itemID across all groups. Type strings map to ItemType
 * through getTheItemType. getRanBlackMarketDataByKey draws a random row from one group, while
 * getRanBlackMarketDataById returns the indexed row directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class BlackMarketDataManager
{
	private Dictionary<int, List<BlackMarketData>> _dataDic;
	/// <summary>
	/// Keyed by itemID only, so a later row with the same itemID replaces the earlier one, even
	/// when it comes from another group.
	/// </summary>
	private Dictionary<int, BlackMarketData> _bmdDic;
	private int count;
	public BlackMarketDataManager (Hashtable data)
	{
        _dataDic = new Dictionary<int, List<BlackMarketData>>();
        _bmdDic = new Dictionary<int, BlackMarketData>();

        foreach (DictionaryEntry entry in data)
        {
            List<BlackMarketData> list=new List<BlackMarketData>();
            object[] dataList=(object[])entry.Value;
            for(int i=0;i<dataList.Length;i++){
                BlackMarketData bmd = new BlackMarketData();
                Hashtable eachHash=ObjectConvertor<object>.Object2Hashtable(dataList[i]);
                bmd.position=Convert.ToInt32(eachHash["position"]);
                bmd.itemID=Convert.ToInt32(eachHash["itemID"]);
                bmd.itemType=getTheItemType(Convert.ToString(eachHash["Type"]));
                bmd.count=Convert.ToInt32(eachHash["count"]);
                bmd.valueType=getTheItemType(Convert.ToString(eachHash["valueType"]));
                bmd.value=Convert.ToInt32(eachHash["value"]);
                list.Add(bmd);
                _bmdDic[bmd.itemID] = bmd;
            }

            int key = Convert.ToInt32(entry.Key);
            _dataDic[key] = list;
        }
	}
    private ItemType getTheItemType(string str){
        if(str=="item")
            return ItemType.Equip;
        if(str=="pet")
            return ItemType.Pet_Fragment;
        if(str=="gold")
            return ItemType.Gold;
        if(str=="diamond")
            return ItemType.Diamond;
        if (str == "potions")
            return ItemType.Potions;
        // Any other string, including an empty or missing one, gives ItemType.None.
        return ItemType.None;
    }

	public BlackMarketData getRanBlackMarketDataByKey(int key){
		count++;
		List<BlackMarketData> list = _dataDic[key];
        // Adding the call counter to the tick seed keeps two calls within the same tick from
        // drawing with the same seed.
        System.Random rd = new System.Random((int)DateTime.Now.Ticks + count);
        int index = rd.Next(0,list.Count);
        return list[index];
	}

	public BlackMarketData getRanBlackMarketDataById(int itemID){
		return _bmdDic[itemID];
	}
}
