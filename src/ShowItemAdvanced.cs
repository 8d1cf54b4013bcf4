using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Star advance panel: one more star (up to 5) costs coins and fragments of the item's own fragment,
/// both rising with the star (MyEquip.advanceCostGold / advanceCostFragment).
/// </summary>
public class ShowItemAdvanced : MonoBehaviour {

	public Text nameText;
	public Text starText;
	public Text goldText;
	public Text fragmentText;
	public GameObject advanceButton;

	MyEquip equip;

	public void Show(MyEquip _equip){
		equip = _equip;
		EquipData data = equip.getEquipData();
		nameText.text = data.name;
		bool isMax = equip.star >= 5;
		starText.text = isMax ? equip.star + "星" : equip.star + "星 → " + (equip.star + 1) + "星";
		goldText.text = isMax ? string.Empty : "x" + equip.advanceCostGold;
		fragmentText.text = isMax ? string.Empty : getFragmentCount() + "/" + equip.advanceCostFragment;
		advanceButton.SetActive(!isMax);
	}

	public void AdvanceButton(){
		if (equip.star >= 5) {
			return;
		}
		int gold = equip.advanceCostGold;
		int fragments = equip.advanceCostFragment;
		if (PlayerData.MyCoins < gold) {
			SmallTipsManager.OnShowNotEnoughGroup(ResourceType.Coins, true);
			return;
		}
		if (getFragmentCount() < fragments) {
			return;
		}
		// The fragments may lie in several stacks; each is emptied in turn.
		BackpackManager backpack = DataRead.getInstance().getBackpackManager();
		foreach (string key in new List<string>(backpack.getPropListById(ItemType.Equip, equip.getEquipData().resolvedFragmentId))) {
			int take = Mathf.Min(fragments, backpack.getPropCount(key));
			backpack.takeOut(key, take, true);
			fragments -= take;
			if (fragments == 0) {
				break;
			}
		}
		PlayerData.SaveCoins(0, gold, GoldCost.AdvanceEquip, null);
		equip.addStar();
		AudioManager.OnAudioPlay("Button01", 1, 1, false, 0);
		InvertroyManager.OnRefreshAllSlots();
		Show(equip);
	}

	int getFragmentCount(){
		return DataRead.getInstance().getBackpackManager().getPropCount(ItemType.Equip, equip.getEquipData().resolvedFragmentId);
	}
}
