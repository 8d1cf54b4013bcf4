using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// One of the four feed slots of the upgrade panel. Its icon Image is named after the slot index
/// (backpack size + 0..3), as InvertroyManager reads it. It is where a backpack item is dropped: a
/// click with a backpack item selected moves that item in (InvertroyManager.moveItemOver), giving
/// back the item that was there.
/// </summary>
public class UpgradeSlot : MonoBehaviour, IPointerClickHandler {

	public Image icon;

	/// <summary>
	/// Shows the item now in this slot, or the empty sprite "0".
	/// </summary>
	public void upSlot(){
		string equipId = DataRead.getInstance().getUpEquipDataManager().getUpSoltsValueByIndex(System.Convert.ToInt32(icon.name));
		MyEquip equip = DataRead.getInstance().getEquipDataManager().getMyEquip(equipId);
		SlashTools.SetSprite(icon, equip != null ? equip.getEquipData().model : "0");
	}

	public void OnPointerClick(PointerEventData eventData){
		if (InvertroyManager.selectSlot != null && BackpackManager.isInBackpack(System.Convert.ToInt32(InvertroyManager.selectSlot.name))) {
			InvertroyManager.SetTargetSlot(icon);
			InvertroyManager.moveItemOver();
			InvertroyManager.ClearSelectSlot();
		}
	}
}
