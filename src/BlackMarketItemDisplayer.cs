using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Detail panel of one black-market slot (equipment or potion); Buy buys that slot.
/// </summary>
public class BlackMarketItemDisplayer : MonoBehaviour {

	public Text nameText;
	public Text infoText;
	public Image icon;
	public BlackMarketManager manager;

	int index;

	public void Display(MyEquip equip, int _index){
		index = _index;
		EquipData data = equip.getEquipData();
		nameText.text = data.name;
		infoText.text = EquipDisplayer.getPropertyText(equip);
		SlashTools.SetSprite(icon, data.model);
	}

	public void PotionsDisplay(int potionId, int _index){
		index = _index;
		PotionsData potion = DataRead.getInstance().getPotionsDataManager().getPotionsData(potionId);
		nameText.text = potion.name;
		infoText.text = potion.des;
		SlashTools.SetSprite(icon, ItemData.getUIImageName(ItemType.Potions, potion.id, 0));
	}

	public void BuyButton(){
		manager.buyItem(index);
	}
}
