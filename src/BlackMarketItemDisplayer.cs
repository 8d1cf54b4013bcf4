/*
 * Fills one detail panel with a name, a description and an icon, taken either from a MyEquip (its
 * EquipData plus the property text built by EquipDisplayer) or from a potion id looked up in the
 * potions table.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Detail panel of one black-market slot (equipment or potion).
/// </summary>
public class BlackMarketItemDisplayer : MonoBehaviour {

	public Text nameText;
	public Text infoText;
	public Image icon;

	public void Display(MyEquip equip, int index){
		EquipData data = equip.getEquipData();
		nameText.text = data.name;
		infoText.text = EquipDisplayer.getPropertyText(equip);
		SlashTools.SetSprite(icon, data.model);
	}

	public void PotionsDisplay(int potionId, int index){
		PotionsData potion = DataRead.getInstance().getPotionsDataManager().getPotionsData(potionId);
		nameText.text = potion.name;
		infoText.text = potion.des;
		SlashTools.SetSprite(icon, ItemData.getUIImageName(ItemType.Potions, potion.id, 0));
	}
}
