/*
 * Groups pay package rows by pack and slot. Each row is filled by reflection into PayPackageData
 * fields and filed under a "packId_index" key, which getPayPackageList rebuilds from its
 * arguments.
 */
using System.Collections;
using System.Collections.Generic;
using System;

public class PayPackageData
{
	public int id;
	public int packId;
    public int index;
	public ItemType itemType;
	public int itemId;
    public int num;
    public int payNum;
}

public class PayPackageDataManager
{
    private Dictionary<string, List<PayPackageData>> _packsDic;
	public PayPackageDataManager(Hashtable data){
        _packsDic = new Dictionary<string, List<PayPackageData>>();
		foreach (DictionaryEntry entry in data)
		{
            Hashtable hashtable = ObjectConvertor<Object>.Object2Hashtable(entry.Value);
            PayPackageData ppd = new PayPackageData();
            Type type = ppd.GetType();
            foreach (DictionaryEntry subEntry in hashtable)
            {
                string key = subEntry.Key.ToString();
                type.GetField(subEntry.Key.ToString()).SetValue(ppd, subEntry.Value);
            }
            // For packId 3 and index 2 the key is "3_2". Rows that share a key are appended to one
            // list in the order the Hashtable yields them.
            string mkey = ppd.packId.ToString() + "_" + ppd.index.ToString();
            if (!_packsDic.ContainsKey(mkey)) {
                _packsDic[mkey] = new List<PayPackageData>();
            }
            _packsDic[mkey].Add(ppd);
		}   
    }

    public List<PayPackageData> getPayPackageList(int packId, int index) {
        string key = packId.ToString() + "_" + index.ToString();
        // Returns null instead of throwing when no row has this pack and index.
        if (_packsDic.ContainsKey(key)) {
            return _packsDic[key];
        }
        return null;
    }
}
