using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Component on each equipment prefab Resources/Equips/&lt;model&gt;: the model name, the classes that may
/// wear it, its slot type and colour.
/// </summary>
public class Equips : MonoBehaviour {

	public string model;
	public List<Characters> classType = new List<Characters>();
	public EquipColorType colorType;
	public EquipType equipType;

	/// <summary>
	/// Fills the item from its row in the equip table: the model defaults to the prefab name, type and
	/// colour (quality) come from the row, and the wearing classes from the row's careers when the
	/// prefab lists none.
	/// </summary>
	public void Init(){
		if (string.IsNullOrEmpty(model)) {
			model = gameObject.name.Replace("(Clone)", "");
		}
		EquipData data = DataRead.getInstance().getEquipDataManager().getEquipDataByModel(model);
		if (data == null) {
			return;
		}
		equipType = data.equipType;
		colorType = (EquipColorType)data.quality;
		if (classType.Count == 0 && data.careers != null) {
			foreach (string career in data.careers) {
				classType.Add((Characters)Enum.Parse(typeof(Characters), career));
			}
		}
	}
}
