/*
 * Loads potion rows by reflection into PotionsData and indexes them by id, also keeping the ids in
 * a list in load order. Lookups by id or by potion type return null on a miss.
 */
using System.Collections;
using System.Collections.Generic;
using System;

public class PotionsData {
    public int id;
    public string name;
    public string des;
    public PotionType potionsType;
    public int value;
    public string icon;
}

public class PotionsDataManager
{
    private Dictionary<int, PotionsData> _potionsDic;
    private List<int> _potionsList;
    public PotionsDataManager(Hashtable data) {
        _potionsDic = new Dictionary<int, PotionsData>();
        _potionsList = new List<int>();
		foreach (DictionaryEntry entry in data)
        {
            Hashtable hashtable = ObjectConvertor<Object>.Object2Hashtable(entry.Value);
            PotionsData pd = new PotionsData();
            Type type = pd.GetType();
            foreach (DictionaryEntry subEntry in hashtable)
            {
                // Every row key must name a public PotionsData field; otherwise GetField returns
                // null and SetValue throws.
                type.GetField(subEntry.Key.ToString()).SetValue(pd, subEntry.Value);
            }
            _potionsDic[pd.id] = pd;
            _potionsList.Add(pd.id);
        }
    }

    public int[] getAllPotionsIds() {
        // ToArray builds a new array, so callers cannot change the stored id list through it.
        return _potionsList.ToArray();
    }

    public PotionsData getPotionsData(int id) {
        if (_potionsDic.ContainsKey(id))
        {
            return _potionsDic[id];
        }
        return null;
    }

    public PotionsData getPotionsData(PotionType potionsType){
        // Returns the first potion of the given type in dictionary enumeration order, so the
        // result is stable only when each type appears once.
        foreach (PotionsData pd in _potionsDic.Values)
        {
            if (pd.potionsType == potionsType)
            {
                return pd;
            }
        }
        return null;
    }
}
