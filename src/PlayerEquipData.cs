/*
 * Holds which owned equipment ids one character wears in the five slots Hat, Body, Weapon, Shield
 * and Ring, with BackDefaultKey marking an empty slot. The slot strings are saved as JSON under a
 * key built from the character's name. getPlayerEquipData loads them or creates an all-empty set,
 * then assigns the character passed in. putInEquip and takeOutEquip change one slot, save, and
 * return the id that left the slot so callers can place it elsewhere.
 */
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class PlayerEquipData {

    public Characters character;
    [JsonSerializable("Hat")]
    public string Hat { get; set; }
    [JsonSerializable("Body")]
    public string Body { get; set; }
    [JsonSerializable("Weapon")]
    public string Weapon { get; set; }
    [JsonSerializable("Shield")]
    public string Shield { get; set; }
    [JsonSerializable("Ring")]
    public string Ring { get; set; }

    public static EquipType[] getEquipTypes() {
        List<EquipType> list = new List<EquipType>();
        list.Add(EquipType.Hat);
        list.Add(EquipType.Body);
        list.Add(EquipType.Weapon);
        list.Add(EquipType.Shield);
        list.Add(EquipType.Ring);
        return list.ToArray();
    }

    /// <summary>
    /// 装备ID是相应特习的背包中装备填充的
    /// </summary>
    /// <param name="equipType"></param>
    /// <returns></returns>
    public string getEquipId(EquipType equipType) {
        // Types other than the five slots fall through and return BackDefaultKey, so they read as
        // empty.
        string equipId = BackpackManager.BackDefaultKey;
        switch (equipType) {
            case EquipType.Hat:
                //是在小人的装备容器类PlayerWearPanel中被赋值了，这个不是背包的数据
                equipId = Hat;
                break;
            case EquipType.Body:
                equipId = Body;
                break;
            case EquipType.Weapon:
                equipId = Weapon;
                break;
            case EquipType.Shield:
                equipId = Shield;
                break;
            case EquipType.Ring:
                equipId = Ring;
                break;
        }
        return equipId;
    }

    public bool hasEquip(EquipType equipType) {
        // A slot counts as worn whenever its id differs from BackDefaultKey.
        if (getEquipId(equipType) != BackpackManager.BackDefaultKey) {
            return true;
        }
        return false;
    }

    public MyEquip getMyEquip(EquipType equipType) {
        return DataRead.getInstance().getEquipDataManager().getMyEquip(getEquipId(equipType));
    }

    public string takeOutEquip(EquipType equipType) {
        // The old id is read before the slot is reset, and it is returned even when it was already
        // BackDefaultKey.
        string equipId = getEquipId(equipType);
        switch (equipType) {
            case EquipType.Hat:
                //将人物的相应EquIpType类型的装备设置为空
                Hat = BackpackManager.BackDefaultKey;
                break;
            case EquipType.Body:
                Body = BackpackManager.BackDefaultKey;
                break;
            case EquipType.Weapon:
                Weapon = BackpackManager.BackDefaultKey;
                break;
            case EquipType.Shield:
                Shield = BackpackManager.BackDefaultKey;
                break;
            case EquipType.Ring:
                Ring = BackpackManager.BackDefaultKey;
                break;
        }
        savePlayerEquipData();
        return equipId;
    }

    public string putInEquip(string equipId, EquipType equipType) {
        //根据装备ID获取唯一的装备
        MyEquip equip = DataRead.getInstance().getEquipDataManager().getMyEquip(equipId);
        //结构安全性的判断
        if (equip != null) {
            //获取装备的信息
            string inEquipId = getEquipId(equipType);
            //当这件装备不属于人物身上已经穿戴的装备
            if (inEquipId != equipId) {
                //将原来的装备清除，并实行新的装备的覆盖
                switch (equipType) {
                    //装备类型在装备类中，决定着穿戴的位置，好比衣服和裤子是两个不同的部位
                    case EquipType.Hat:
                        Hat = equipId;
                        break;
                    case EquipType.Body:
                        Body = equipId;
                        break;
                    case EquipType.Weapon:
                        Weapon = equipId;
                        break;
                    case EquipType.Shield:
                        Shield = equipId;
                        break;
                    case EquipType.Ring:
                        Ring = equipId;
                        break;
                }
                // Reached for any type. For one outside the five slots nothing changed, yet the
                // data is still saved and BackDefaultKey is returned.
                savePlayerEquipData();
                return inEquipId;
            }
        }
        return equipId;
    }

    public void savePlayerEquipData() {
        //存储当前的装备数据
        string val = JsonSerializer.ObjectToHashtable(this).toJson();
        // The storage key joins the word character, the character's name and equipData, so each
        // character has its own record.
        TactilePlayerData.SetString("character" + character.ToString() + "equipData", val);
    }

    public static PlayerEquipData getPlayerEquipData(Characters character) {
        string key = "character" + character.ToString() + "equipData";
        PlayerEquipData data = null;
        if (TactilePlayerData.HasKey(key)) {
            string val = TactilePlayerData.GetString(key, null);
            if (val != null && val.Length > 0) {
                data = JsonSerializer.HashtableToObject<PlayerEquipData>(val.hashtableFromJson());
            }
        }
        // Missing or empty stored data yields a new set with every slot empty.
        if (data == null) {
            data = new PlayerEquipData();
            data.Hat = BackpackManager.BackDefaultKey;
            data.Body = BackpackManager.BackDefaultKey;
            data.Weapon = BackpackManager.BackDefaultKey;
            data.Shield = BackpackManager.BackDefaultKey;
            data.Ring = BackpackManager.BackDefaultKey;
        }
        data.character = character;
        return data;
    }

}
