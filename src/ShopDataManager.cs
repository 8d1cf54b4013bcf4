/*
 * Loads shop rows into a map by id and splits them into a diamond list and a list for everything
 * else, each sorted by id. ShopData.CompareTo supplies the ascending id order that List.Sort uses.
 */
using System.Collections;
using System.Collections.Generic;
using System;

public class ShopData : IComparable {
	public int id;
	public ItemType itemType;
	public int itemId;
	public int num;
	public ItemType priceType;
	public int price;
    /// <summary>
    /// 打几折
    /// </summary>
    public int discount;
    /// <summary>
    /// 名称
    /// </summary>
    public string name;

    public int CompareTo(object obj)
    {
        ShopData sd = obj as ShopData;
        // Returns 1 when this id is equal or greater and -1 otherwise, which sorts by id in
        // ascending order.
        if (id >= sd.id)
        {
            return 1;
        }
        return -1;
    }
}

public class ShopDataManager
{
    private Dictionary<int, ShopData> _shopDic;
    /// <summary>
    /// 钻石商城
    /// </summary>
    public List<ShopData> diamondShop;
    /// <summary>
    /// 其他商城
    /// </summary>
    public List<ShopData> otherShop;
    public ShopDataManager(Hashtable data) {
        _shopDic = new Dictionary<int, ShopData>();
        diamondShop = new List<ShopData>();
        otherShop = new List<ShopData>();
		foreach (DictionaryEntry entry in data)
        {
            Hashtable hashtable = ObjectConvertor<Object>.Object2Hashtable(entry.Value);
            ShopData sd = new ShopData();
            Type type = sd.GetType();
            foreach (DictionaryEntry subEntry in hashtable)
            {
                string key = subEntry.Key.ToString();
                type.GetField(subEntry.Key.ToString()).SetValue(sd, subEntry.Value);
            }
            _shopDic[sd.id] = sd;
            // The split uses the item being sold, not priceType, so goods priced in diamonds still
            // go to otherShop unless they are diamonds themselves.
            if (sd.itemType == ItemType.Diamond)
            {
                diamondShop.Add(sd);
            }
            else {
                otherShop.Add(sd);
            }
        }
        // Sorting after all rows are read gives id order no matter what order the Hashtable
        // enumerates in.
        diamondShop.Sort();
        otherShop.Sort();
    }

    public ShopData getShopData(int id)
    {
        if (_shopDic.ContainsKey(id))
        {
            return _shopDic[id];
        }
        return null;
    }
}
