using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Result of an equipment upgrade: the item's new level, stars and stats.
/// </summary>
public class ShowItemLevelUp : MonoBehaviour {

	public Text nameText;
	public Text levelText;
	public Text propertyText;

	public void Show(MyEquip equip){
		nameText.text = equip.getEquipData().name;
		levelText.text = EquipDisplayer.getLevelText(equip);
		propertyText.text = EquipDisplayer.getPropertyText(equip);
	}
}
