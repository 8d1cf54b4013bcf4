using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One of the four feed slots of the upgrade panel. Its icon Image is named after the slot index
/// (backpack size + 0..3), as InvertroyManager reads it.
/// </summary>
public class UpgradeSlot : MonoBehaviour {

	public Image icon;

	/// <summary>
	/// Shows the item now in this slot, or the empty sprite "0".
	/// </summary>
	public void upSlot(){
		string equipId = DataRead.getInstance().getUpEquipDataManager().getUpSoltsValueByIndex(System.Convert.ToInt32(icon.name));
		MyEquip equip = DataRead.getInstance().getEquipDataManager().getMyEquip(equipId);
		SlashTools.SetSprite(icon, equip != null ? equip.getEquipData().model : "0");
	}
}
