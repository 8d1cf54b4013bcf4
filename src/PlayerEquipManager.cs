/*
 * Keeps one loaded PlayerEquipData per character for Warrior, Archer, Mage and Assassin, and
 * forwards slot queries and equip or unequip calls to it. Index-based overloads first map a
 * backpack slot index to an EquipType through BackpackManager; EquipType.none means the index is
 * not a wear slot. "Slot" is the value clearAll writes into every slot and the value returned when
 * an index maps to no slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerEquipManager {
    private Dictionary<Characters, PlayerEquipData> _playEquipDataDic;

    public PlayerEquipManager() {
        _playEquipDataDic = new Dictionary<Characters, PlayerEquipData>();
        _playEquipDataDic[Characters.Warrior] = PlayerEquipData.getPlayerEquipData(Characters.Warrior);
        _playEquipDataDic[Characters.Archer] = PlayerEquipData.getPlayerEquipData(Characters.Archer);
        _playEquipDataDic[Characters.Mage] = PlayerEquipData.getPlayerEquipData(Characters.Mage);
        _playEquipDataDic[Characters.Assassin] = PlayerEquipData.getPlayerEquipData(Characters.Assassin);
    }

    /// <summary>
    /// Types without a case, such as none, give an empty string.
    /// </summary>
    public static string getEquipSlotName(EquipType equipType) {
        string _name = string.Empty;
        switch (equipType) {
            case EquipType.Hat:
                _name = "Hat";
                break;
            case EquipType.Body:
                _name = "Body";
                break;
            case EquipType.Weapon:
                _name = "Weapon";
                break;
            case EquipType.Shield:
                _name = "Shield";
                break;
            case EquipType.Ring:
                _name = "Ring";
                break;
        }
        return _name;
    }
    public PlayerEquipData getPlayerEquipData(Characters character) {
        // Only the four characters added in the constructor exist; any other key throws
        // KeyNotFoundException.
        return _playEquipDataDic[character];
    }
    public bool HasEquip(Characters characters, int index) {
        EquipType equipType = BackpackManager.getPlayerWearEquipTypeByIndex(index);
        if (equipType != EquipType.none) {
            // A non-wear index reports false rather than reaching PlayerEquipData.
            return HasEquip(characters, equipType);
        }
        return false;
    }
    public bool HasEquip(Characters characters, EquipType equipType) {
        return getPlayerEquipData(characters).hasEquip(equipType);
    }

    //有装备的object对应的装备ID
    public List<string> getAllEquipIdInPlayer() {
        List<string> idList = new List<string>();
        // Gathers one entry per filled slot across every character, checking the types returned by
        // getEquipTypes.
        EquipType[] equipTypesList = PlayerEquipData.getEquipTypes();
        foreach(var player in _playEquipDataDic) {
            PlayerEquipData data = player.Value;
            foreach(var et in equipTypesList) {
                if(data.hasEquip(et)) {
                    idList.Add(data.getEquipId(et));
                }
            }
        }
        return idList;
    }

    public string takeOutEquip(Characters characters, int index) {
        EquipType equipType = BackpackManager.getPlayerWearEquipTypeByIndex(index);
        if (equipType != EquipType.none) {
            return takeOutEquip(characters, equipType);
        }
        // Returns "Slot" without changing anything when the index is not a wear slot.
        return "Slot";
    }
    public string takeOutEquip(Characters characters, EquipType equipType) {
        return getPlayerEquipData(characters).takeOutEquip(equipType);
    }

    public string putInEquip(Characters characters, string equipId, EquipType equipType) {
        return getPlayerEquipData(characters).putInEquip(equipId, equipType);
    }

    public MyEquip getMyEquipByIndex(Characters characters, int index) {
        EquipType equipType = BackpackManager.getPlayerWearEquipTypeByIndex(index);
        // Returns null for a non-wear index via getMyEquipByEquipType.
        return getMyEquipByEquipType(characters, equipType);
    }

    public MyEquip getMyEquipByEquipType(Characters characters, EquipType equipType) {
        if (equipType != EquipType.none) {
            return getPlayerEquipData(characters).getMyEquip(equipType);
        }
        return null;
    }

    /// <summary>
    /// Sets all five slots of every character to "Slot" and saves each character's data
    /// immediately.
    /// </summary>
    public void clearAll() {
        foreach (var item in _playEquipDataDic) {
            PlayerEquipData data = item.Value;
            data.Hat = "Slot";
            data.Body = "Slot";
            data.Weapon = "Slot";
            data.Shield = "Slot";
            data.Ring = "Slot";
            data.savePlayerEquipData();
        }

    }
}
