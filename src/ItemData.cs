/*
 * Describes one stack of goods (type, id, count) and maps it to string keys and sprite names. Gold
 * and Diamond names are fixed strings, while Equip and Potions names come from the tables reached
 * through DataRead.getInstance(). The static methods do the work, and the instance methods pass
 * this item's fields to them.
 */
using System.Collections.Generic;

public class ItemData
{
    public ItemData()
    { }
    
    [JsonSerializable("itemType")]
    public ItemType itemType { get; set; }
    [JsonSerializable("itemId")]
    public int itemId { get; set; }
    [JsonSerializable("num")]
    public int num { get; set; }
    

    public static ItemData getItem(ItemType itemType, int itemId, int num) { 
        ItemData data = new ItemData();
        data.itemType = itemType;
        data.itemId = itemId;
        data.num = num;
        return data;
    }

    public static string getKey(ItemType itemType, int itemId) {
        // Joins the enum name and the id, so Gold with id 0 gives "Gold_0"; equal type and id
        // always give equal keys.
        return itemType.ToString() + "_" + itemId.ToString();
    }

    public string toJsonStr() {
        return JsonSerializer.ObjectToHashtable(this).toJson();
    }

    public string getKey() {
        return getKey(itemType,itemId);
    }

    /// <summary>
    /// 获得物品对应的背包格子里的图片名称
    /// </summary>
    public static string getImageName(ItemType itemType,int itemId = 0)
    {
        // Types other than these four reach the null return, and itemId is read only for Equip and
        // Potions.
        switch (itemType)
        {
            case ItemType.Gold:return "item_gold";
            case ItemType.Diamond:return "item_diamond";
			case ItemType.Equip:return DataRead.getInstance().getEquipDataManager().getEquipDataById(itemId).model;
			case ItemType.Potions:return DataRead.getInstance().getPotionsDataManager().getPotionsData(itemId).icon;
        }
        return null;
    }
	/// <summary>
	/// 获得物品对关联UI图片名称
	/// </summary>
	public static string getUIImageName(ItemType itemType,int itemId = 0, int number = 0){
        // number picks a size variant. For Gold, 0 gives the plain icon, 1 to 5000 gives
        // "item_gold_1_136", and anything else, such as 5001 or a negative count, gives
        // "item_gold_2_136".
        switch (itemType)
        {
            case ItemType.Gold:
				if(number == 0){
					return "item_gold";
				}else if(number>0 && number<= 5000){
					return "item_gold_1_136";
				}else{
					return "item_gold_2_136";
				}
            case ItemType.Diamond:
				// The branches are tested in order: 0 gives the plain icon, 30 gives
				// item_diamond_2_136, 68 gives item_diamond_3_136, 98 gives item_diamond_4_136,
				// and 329 or a negative count gives item_diamond_6_136.
				if(number == 0){
					return "item_diamond";
				}else if(number > 0 && number <= 30){
					return "item_diamond_2_136";
				}else if(number>=31 && number <= 68){
					return "item_diamond_3_136";
				}else if(number >=68 && number <= 98){
					return "item_diamond_4_136";
				}else if(number >=99 && number <=328){
					return "item_diamond_5_136";
				}else{
					return "item_diamond_6_136";
				}
			case ItemType.Equip:
				EquipData equipData = DataRead.getInstance().getEquipDataManager().getEquipDataById(itemId);
				if(equipData.equipType == EquipType.Strengthen){//强化石
					// Strengthen stones are told apart by their position in the Strengthen type
					// list. The first two have fixed icons, and the third picks one by count, so
					// 15 gives "Strengthen3_2_136". An id that matches none of the three breaks
					// out to the null return.
					List<EquipData> strengthenList = DataRead.getInstance().getEquipDataManager().getEquipTypeList(EquipType.Strengthen);
                    if (equipData.id == strengthenList[0].id)
                    {
                        return "Strengthen1_136";
                    }
                    else if (equipData.id == strengthenList[1].id)
                    {
                        return "Strengthen2_136";
                    }
                    else if (equipData.id == strengthenList[2].id)
                    {
                        if (number <= 10)
                        {
                            return "Strengthen3_1_136";
                        }
                        else if (number >= 11 && number <= 20)
                        {
                            return "Strengthen3_2_136";
                        }
                        else if (number >= 21)
                        {
                            return "Strengthen3_3_136";
                        }
                    }
                }
                else {
                    return equipData.model;
                }
				break;
			case ItemType.Potions:
                // The potion id is compared in turn with the ids looked up for HpPotion,
                // ResurgencePotion and SpPotion; any other id breaks out and returns null.
                if (itemId == DataRead.getInstance().getPotionsDataManager().getPotionsData(PotionType.HpPotion).id)
                {
                    return "HpPotion_136";
                }
                else if (itemId == DataRead.getInstance().getPotionsDataManager().getPotionsData(PotionType.ResurgencePotion).id)
                {
                    return "CrossPotion_136";
                }
                else if (itemId == DataRead.getInstance().getPotionsDataManager().getPotionsData(PotionType.SpPotion).id)
                {
                    return "skillPotion_136";
                }
				break;
        }
		return null;
	}

    public string getImageName()
    {
        return getImageName(itemType, itemId);
    }
	public string getUIImageName(){
		// Passes num as the count, so the icon variant follows this stack's size.
		return getUIImageName(itemType, itemId, num);
	}
}
