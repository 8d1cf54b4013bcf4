using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dismantle panel: what an item breaks down into (a full set of its fragments and its sell value in
/// coins); OK asks for confirmation.
/// </summary>
public class ResolvedPanel : MonoBehaviour {

	public Text nameText;
	public Text fragmentText;
	public Text coinsText;

	MyEquip equip;

	public void Show(MyEquip _equip){
		equip = _equip;
		EquipData data = equip.getEquipData();
		EquipData fragment = DataRead.getInstance().getEquipDataManager().getEquipDataById(data.resolvedFragmentId);
		nameText.text = data.name;
		fragmentText.text = fragment.name + " x" + fragment.fragmentTotal;
		coinsText.text = "x" + data.sellValue;
	}

	public void OkButton(){
		InvertroyManager.OnShowFragmentConfirm(equip);
	}
}
