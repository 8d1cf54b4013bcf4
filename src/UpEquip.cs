using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Equipment upgrade panel: the item chosen for upgrading and the four feed slots. Upgrading turns
/// the feed items into experience for the item (their convertExp) for goldPerExp coins per point.
/// </summary>
public class UpEquip : MonoBehaviour {

	public Image targetIcon;
	public Text levelText;
	public Text expText;
	public Text priceText;
	public int goldPerExp = 1;

	void OnEnable(){
		refresh();
	}

	void refresh(){
		upSolt();
		foreach (UpgradeSlot slot in GetComponentsInChildren<UpgradeSlot>()) {
			slot.upSlot();
		}
	}

	/// <summary>
	/// Leaving the panel puts the item and the unused feed items back where they came from.
	/// </summary>
	void OnDisable(){
		DataRead.getInstance().getUpEquipDataManager().allPutInOldIndex();
		InvertroyManager.OnRefreshAllSlots();
	}

	/// <summary>
	/// Shows the item, the experience the feed items add and the price.
	/// </summary>
	public void upSolt(){
		UpEquipDataManager upData = DataRead.getInstance().getUpEquipDataManager();
		MyEquip equip = DataRead.getInstance().getEquipDataManager().getMyEquip(upData.needUpEquipId);
		int addExp = upData.getAddExp();
		SlashTools.SetSprite(targetIcon, equip != null ? equip.getEquipData().model : "0");
		levelText.text = equip != null ? EquipDisplayer.getLevelText(equip) : string.Empty;
		expText.text = "+" + addExp;
		priceText.text = (addExp * goldPerExp).ToString();
	}

	public void UpgradeButton(){
		UpEquipDataManager upData = DataRead.getInstance().getUpEquipDataManager();
		MyEquip equip = DataRead.getInstance().getEquipDataManager().getMyEquip(upData.needUpEquipId);
		int addExp = upData.getAddExp();
		if (equip == null || addExp == 0) {
			return;
		}
		int price = addExp * goldPerExp;
		if (PlayerData.MyCoins < price) {
			SmallTipsManager.OnShowNotEnoughGroup(ResourceType.Coins, true);
			return;
		}
		PlayerData.SaveCoins(0, price, GoldCost.UpgradeEquip, null);
		// A feed item is used up; one taken from a stack (strengthen stones) keeps its item while
		// the rest of the stack is still in the backpack.
		for (int i = 0; i < 4; i++) {
			string feedId = upData.getUpSoltsValue(i);
			if (!upData.isEmpty(i) && DataRead.getInstance().getBackpackManager().getPropCount(feedId) == 0) {
				DataRead.getInstance().getEquipDataManager().delMyEquip(feedId);
			}
		}
		upData.clearSoltValue();
		equip.addExp(addExp);
		MissionManager.addMissionProgress(TaskType.Equip_Up, 1);
		AudioManager.OnAudioPlay("Button01", 1, 1, false, 0);
		refresh();
		InvertroyManager.OnShowItemLevelUp(equip);
	}
}
