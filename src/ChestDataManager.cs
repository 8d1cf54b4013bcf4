/*
 * Turns a Hashtable of keys, each holding an array of row tables, into ChestData lists per key.
 * While parsing, it looks up every equipment row in the equip table. Non-fragment quality-3 items
 * go into blueItemList and quality-5 items into pinkItemList; other qualities land in neither.
 * getRanChestData draws from a keyed list, and getChestData draws from the blue pool for gold and
 * from the pink pool otherwise. The constructor calls back into DataRead, so the equip table is
 * read first if it is not loaded yet.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class ChestDataManager
{
	private Dictionary<int, List<ChestData>> _chestDataDic;

	//获取装备的三星以上的列表
	List<ChestData> blueItemList;
	List<ChestData> pinkItemList;

	public ChestDataManager (Hashtable data)
	{
		_chestDataDic = new Dictionary<int, List<ChestData>>();
		blueItemList = new List<ChestData> ();
		pinkItemList = new List<ChestData> ();
        foreach (DictionaryEntry entry in data)
        {
			List<ChestData> list=new List<ChestData>();
			object[] dataList=(object[])entry.Value;
			for(int i=0;i<dataList.Length;i++){
                ChestData chestData = new ChestData();
				Hashtable eachHash=ObjectConvertor<object>.Object2Hashtable(dataList[i]);
				chestData.chestItemID=Convert.ToInt32(eachHash["cailiaoId"]);
				chestData.chestItemLevel=Convert.ToInt32(eachHash["cailiaoLevel"]);
				chestData.chestItemType=getTheType(Convert.ToString(eachHash["type"]));
                // This is a direct cast, so the stored value must already be a string array; a
                // missing key yields null.
                chestData.goldOnce  = (String[])eachHash["goldOnce"];
				chestData.goldTen  = (String[])eachHash["goldTen"];
                chestData.diamondOnce  = (String[])eachHash["diamondOnce"];
				chestData.diamondTen  = (String[])eachHash["diamondTen"];
                list.Add(chestData);
				//抽中的是装备的话，判断品质
				if (chestData.chestItemType == ItemType.Equip){
					EquipData equipData=DataRead.getInstance().getEquipDataManager().getEquipDataById(chestData.chestItemID);
					//装备为三星
					if(equipData.quality==3&&equipData.equipType!=EquipType.Fragment){
						blueItemList.Add(chestData);
					}
					//装备为五星
					if(equipData.quality==5&&equipData.equipType!=EquipType.Fragment){
						pinkItemList.Add(chestData);
					}
				}
			}
            int key = Convert.ToInt32(entry.Key);
			_chestDataDic[key] = list;
		}
	}
    private int count;
    public ChestData getRanChestData(int key)
    {
        count++;
        List<ChestData> list = _chestDataDic[key];
        System.Random rd = new System.Random((int)DateTime.Now.Ticks + count);
        int index = rd.Next(0, list.Count);
        return list[index];
    }

	/// <summary>
	/// Gets the chest data for granted button.
	/// </summary>
	/// <returns>The chest data.</returns>
	/// <param name="isGold">Whether the gold pool is used.</param>
	public ChestData getChestData(bool isGold){
		System.Random ran = new System.Random();
		if (isGold)
		{
			// An empty pool gives index 0 from Next(0, 0), and indexing the empty list then
			// throws.
			int index = ran.Next(0, blueItemList.Count);
			return blueItemList[index];
		}
		else
		{
			int index = ran.Next(0, pinkItemList.Count);
			return pinkItemList[index];
		}
	}
    private ItemType getTheType(string str){
        if(str=="item")
            return ItemType.Equip;
        if(str=="pet")
            return ItemType.Pet_Fragment;
        // Only item and pet are known here, unlike the black-market mapping; gold, diamond and any
        // other string give ItemType.None.
        return ItemType.None;
    }
}
