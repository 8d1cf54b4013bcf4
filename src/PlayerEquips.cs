using UnityEngine;

/// <summary>
/// Worn equipment on a hero object: one child per slot, named Hat, Body, Weapon, Shield or Ring,
/// whose SpriteRenderer shows the worn item.
/// </summary>
public class PlayerEquips : MonoBehaviour {

	/// <summary>
	/// Dresses the hero when it starts: every slot's look, then the bonuses of all it wears once.
	/// </summary>
	void Start(){
		foreach (EquipType equipType in PlayerEquipData.getEquipTypes()) {
			upEquip(equipType, false);
		}
		GetComponent<Players>().player.LoadExtraProperty();
	}

	/// <summary>
	/// Re-dresses one slot from the saved equipment of this hero; refreshData also recomputes the
	/// hero's stats with the bonuses of what it now wears and tells the hero panels.
	/// </summary>
	public void upEquip(EquipType equipType, bool refreshData){
		Players player = GetComponent<Players>();
		MyEquip equip = DataRead.getInstance().getPlayerEquipManager().getMyEquipByEquipType(player.character, equipType);
		Transform slot = transform.Find(PlayerEquipManager.getEquipSlotName(equipType));
		if (slot != null) {
			slot.GetComponent<SpriteRenderer>().sprite = equip != null ? equip.getEquipData().getEquipIconSprite() : null;
		}
		if (refreshData) {
			player.player.LoadExtraProperty();
			MenuManager.OnRefreshData(player);
		}
	}
}
