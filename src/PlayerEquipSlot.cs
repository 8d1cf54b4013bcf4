using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A worn-equipment slot on the hero panel (the tutorial hand points at the strengthen slot). Its icon
/// shows what the inventory's character wears in equipType; Awake names the icon after the wear index
/// (BackpackManager.getPlayerWearEquipIndex), which InvertroyManager parses back. A click opens the
/// worn item's tip.
/// </summary>
public class PlayerEquipSlot : MonoBehaviour, IPointerClickHandler {

	public Image icon;
	public EquipType equipType;

	void Awake(){
		icon.name = BackpackManager.getPlayerWearEquipIndex(equipType).ToString();
	}

	void OnEnable(){
		MenuManager._playerSwitch += Handle_playerSwitch;
		InvertroyManager._finished += upSlot;
		InvertroyManager._refreshAllSlots += upSlot;
		upSlot();
	}

	void OnDisable(){
		MenuManager._playerSwitch -= Handle_playerSwitch;
		InvertroyManager._finished -= upSlot;
		InvertroyManager._refreshAllSlots -= upSlot;
	}

	void Handle_playerSwitch(Players player, CharacterLocalization localization){
		upSlot();
	}

	/// <summary>
	/// The empty sprite "0" when nothing is worn or no hero is chosen yet.
	/// </summary>
	public void upSlot(){
		MyEquip equip = null;
		if (InvertroyManager.character != Characters.none) {
			equip = DataRead.getInstance().getPlayerEquipManager().getMyEquipByEquipType(InvertroyManager.character, equipType);
		}
		SlashTools.SetSprite(icon, equip != null ? equip.getEquipData().model : "0");
	}

	/// <summary>
	/// Blocked during the tutorial except when the target level is 2, as the backpack cells are. The
	/// strengthen slot (BackpackManager.getStrengthenEquipIndex) holds nothing to select: it takes
	/// the selected item as the upgrade target (InvertroyManager.moveItemOver).
	/// </summary>
	public void OnPointerClick(PointerEventData eventData){
		if (Manager.TargetLevel != 2 && DataRead.getInstance().getOtherDataManager().isTutorial()) {
			return;
		}
		if (equipType == EquipType.Strengthen) {
			if (InvertroyManager.selectSlot != null) {
				InvertroyManager.SetTargetSlot(icon);
				InvertroyManager.moveItemOver();
				InvertroyManager.ClearSelectSlot();
			}
		} else if (InvertroyManager.character != Characters.none) {
			InvertroyManager.SetSelectSlot(icon, SelectItemType.InHero);
			MenuManager.OnTapEquip(true);
		}
	}
}
