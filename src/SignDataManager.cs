/*
 * Loads daily sign-in rewards by reflection into SignData and maps them by day, turning the
 * table's day numbers into zero-based keys.
 */
using System.Collections;
using System.Collections.Generic;
using System;

public class SignData {
    public int dayIndex;
	public ItemType itemType;
	public int itemId;
	public int num;
}

public class SignDataManager
{
    private Dictionary<int, SignData> _dayIndexMap;
    public SignDataManager(Hashtable data) {
        _dayIndexMap = new Dictionary<int, SignData>();
		foreach (DictionaryEntry entry in data)
        {
            Hashtable hashtable = ObjectConvertor<Object>.Object2Hashtable(entry.Value);
            SignData sd = new SignData();
            Type type = sd.GetType();
            foreach (DictionaryEntry subEntry in hashtable)
            {
                type.GetField(subEntry.Key.ToString()).SetValue(sd, subEntry.Value);
            }
            // Rows are stored at dayIndex - 1, so the row for day 1 is read with
            // getSignDataByDayIndex(0).
            _dayIndexMap[sd.dayIndex - 1] = sd;
        }
    }

    public SignData getSignDataByDayIndex(int dayIndex)
    {
        // Day numbers outside the loaded rows return null.
        if (_dayIndexMap.ContainsKey(dayIndex))
        {
            return _dayIndexMap[dayIndex];
        }
        return null;
    }
}
