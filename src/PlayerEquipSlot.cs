using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A worn-equipment slot on the hero panel. Its Image is named after the slot index (10000 + the
/// EquipType, 10005 for the strengthen slot); a click selects the item worn there.
/// </summary>
public class PlayerEquipSlot : MonoBehaviour, IPointerClickHandler {

	public void OnPointerClick(PointerEventData eventData){
		InvertroyManager.SetSelectSlot(GetComponent<Image>(), SelectItemType.InHero);
		MenuManager.OnTapEquip(true);
	}
}
