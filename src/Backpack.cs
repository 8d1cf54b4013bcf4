/*
 * Holds one backpack entry: an item key, a stack count and an item type plus numeric id,
 * serialised to JSON under the names given in the attributes. typeId joins type and id into the
 * grouping string that BackpackManager indexes by. myEquip lazily fetches the owned equipment
 * record for equip items. packageIndex turns an entry into a sort weight, and CompareTo orders
 * entries by it, highest first.
 */
using System;
using JsonFx.Json;
using UnityEngine;

public class Backpack:IComparable<Backpack>
{
    private static Backpack _backDefault;
    [JsonSerializable ("key")]
    public string key { get; set; }

    [JsonSerializable ("count")]
    public int count { get; set; }

    [JsonSerializable ("itemType")]
    public int thisItemType { get; set; }

    [JsonSerializable ("id")]
    public int id { get; set; }

    public ItemType itemType {
        get{ return (ItemType)thisItemType;}
        set{ thisItemType = (int)value;}
    }

    public string typeId {
        get{ return itemType.ToString () + " " + id;}
    }

    public string jsonGet ()
    {
        return JsonSerializer.ObjectToHashtable (this).toJson ();
    }

    public Backpack getClone ()
    {
        Backpack newBack = new Backpack ();
        newBack.key = key;
        newBack.count = count;
        newBack.itemType = itemType;
        newBack.id = id;
        return newBack;
    }

    public static Backpack getEmptyBack ()
    {
        // Built on the first call, then the same instance is returned on every later call,
        // standing for an empty slot keyed by BackDefaultKey.
        if (_backDefault == null) {
            _backDefault = new Backpack ();
            _backDefault.key = BackpackManager.BackDefaultKey;
            _backDefault.count = 0;
            _backDefault.itemType = ItemType.None;
            _backDefault.id = 0;
        }
        return _backDefault;
    }

    private MyEquip _myEquip;
    public MyEquip myEquip {
        get{ 
            if (_myEquip == null && itemType == ItemType.Equip) {
                _myEquip = DataRead.getInstance ().getEquipDataManager ().getMyEquip (key); 
            }
            return _myEquip;
        }
    }


    public int packageIndex {
        get {
            // Sort weight: Strengthen pieces get -99999 and sink to the end. Fragments get 100000
            // once count reaches fragmentTotal (for example 10 of 10) and 0 before that.
            // Everything else uses the equipment power.
            if (this.myEquip.getEquipData().equipType == EquipType.Strengthen) {
                return -99999;
            }
            if (this.myEquip.getEquipData().equipType == EquipType.Fragment) {
                if (this.count >= this.myEquip.getEquipData().fragmentTotal) {
                    return 100000;
                }
                return 0;
            }
            return this.myEquip.getPower();
        }
    }

    public int CompareTo(Backpack obj)
    {
        return obj.packageIndex - this.packageIndex;
    }
}
