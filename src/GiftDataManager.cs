/*
 * Groups reward rows into one list per gift id. The constructor reads a Hashtable whose values are
 * object arrays of rows, and getGiftList returns the stored list for one gift.
 */
using System.Collections;
using System.Collections.Generic;
using System;

public class GiftDataManager
{
    private Dictionary<int, List<ItemData>> _giftDic;
    public GiftDataManager (Hashtable data) {
        _giftDic = new Dictionary<int, List<ItemData>>();
		foreach (DictionaryEntry entry in data)
        {
            // Each entry value must be an object[]; any other value makes the as cast give null,
            // and the foreach then throws. The outer key is not used, because rows are grouped by
            // their own giftId.
            object[] objArray = entry.Value as object[];
            foreach (object obj in objArray)
            {
                Hashtable hashtable = ObjectConvertor<Object>.Object2Hashtable(obj);
                ItemData item = new ItemData();
                item.itemType = (ItemType)Convert.ToInt32(hashtable["itemType"]);
                item.itemId = Convert.ToInt32(hashtable["itemId"]);
                item.num = Convert.ToInt32(hashtable["num"]);
                int giftId = Convert.ToInt32(hashtable["giftId"]);
                if (!_giftDic.ContainsKey(giftId)) {
                    _giftDic[giftId] = new List<ItemData>();
                }
                _giftDic[giftId].Add(item);
            }
        }
    }

    /// <summary>
    /// 获得礼包列表
    /// </summary>
    public List<ItemData> getGiftList(int giftId) {
        // Throws KeyNotFoundException for an unknown id. It returns the stored list itself, so
        // changing that list changes the cached data.
        return _giftDic[giftId];
    }
}
