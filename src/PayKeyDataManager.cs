/*
 * Loads payment key rows into a map by payId. Each row's keys are written by reflection into the
 * PayKeyData fields of the same name.
 */
using System.Collections;
using System.Collections.Generic;
using System;

public class PayKeyData {
    public int payId;
	public string name;
	public string key;
}

public class PayKeyDataManager
{
    private Dictionary<int, PayKeyData> _payKeyDic;
	public PayKeyDataManager(Hashtable data){
        _payKeyDic = new Dictionary<int, PayKeyData>();
		foreach (DictionaryEntry entry in data)
		{
            Hashtable hashtable = ObjectConvertor<Object>.Object2Hashtable(entry.Value);
            PayKeyData pkd = new PayKeyData();
            Type type = pkd.GetType();
            foreach (DictionaryEntry subEntry in hashtable)
            {
                string key = subEntry.Key.ToString();
                // Every row key must name a public field; otherwise GetField returns null and
                // SetValue throws.
                type.GetField(subEntry.Key.ToString()).SetValue(pkd, subEntry.Value);
            }
            // A later row with the same payId replaces the earlier one.
            _payKeyDic[pkd.payId] = pkd;
		}
    }

    public PayKeyData getPayKeyData(int payId) {
        // Throws KeyNotFoundException for an unknown payId.
        return _payKeyDic[payId];
    }
}
