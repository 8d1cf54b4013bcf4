using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Confirmation of a dismantle. Confirming removes the item from the backpack and gives a full set of
/// its fragments (fragmentTotal of its fragment item resolvedFragmentId) and its sellValue in coins.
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
		InvertroyManager.AddItem(fragment, fragment.fragmentTotal);
		PlayerData.SaveCoins(data.sellValue, 0, GoldCost.Resolved, null);
		AudioManager.OnAudioPlay("Button01", 1, 1, false, 0);
		InvertroyManager.ClearSelectSlot();
	}
}
