using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Where a fragment comes from: how many are owned of a full set, and the levels that drop it.
/// </summary>
public class FragmengFromInfo : MonoBehaviour {

	public Text nameText;
	public Text countText;
	public Text fromText;

	public void Show(MyEquip equip){
		EquipData data = equip.getEquipData();
		nameText.text = data.name;
		countText.text = DataRead.getInstance().getBackpackManager().getPropCount(ItemType.Equip, data.id) + "/" + data.fragmentTotal;
		List<string> levels = new List<string>();
		foreach (PassData pass in DataRead.getInstance().getPassDataManager().getEquipIdDropPass(data.id)) {
			if (!levels.Contains(pass.levelName)) {
				levels.Add(pass.levelName);
			}
		}
		fromText.text = levels.Count > 0 ? "在" + string.Join("、", levels.ToArray()) + "掉落" : "暂无掉落";
	}
}
