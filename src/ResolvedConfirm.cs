using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Confirmation of a dismantle. Confirming removes the item from the backpack and gives its
/// fragmentTotal fragments (the fragment item resolvedFragmentId) and its sellValue in coins.
/// </summary>
public class ResolvedConfirm : MonoBehaviour {

	public Text infoText;

	MyEquip equip;

	public void Show(MyEquip _equip){
		equip = _equip;
		infoText.text = "确定分解" + equip.getEquipData().name + "？";
	}

	public void ConfirmButton(){
		EquipData data = equip.getEquipData();
		EquipData fragment = DataRead.getInstance().getEquipDataManager().getEquipDataById(data.resolvedFragmentId);
		// Taken out first, so its cell is free for the fragments.
		DataRead.getInstance().getBackpackManager().takeOut(equip.Id, 1, true);
		if (data.fragmentTotal > 0) {
			InvertroyManager.AddItem(fragment, data.fragmentTotal);
		}
		InvertroyManager.OnRefreshAllSlots();
		PlayerData.SaveCoins(data.sellValue, 0, GoldCost.Resolved, null);
		AudioManager.OnAudioPlay("Button01", 1, 1, false, 0);
		InvertroyManager.ClearSelectSlot();
	}
}
