/*
 * Manages the equipment detail panels that respond to InvertroyManager's static events. OnEnable
 * hides every sub-panel before subscribing its handlers, and OnDisable removes the same handlers,
 * so a disabled object gets no events. Each show handler hides the tips it replaces, then
 * activates its panel and passes the equip to that panel's Show. Closing, whether through Close or
 * another event raiser, runs Handle_closeItemInfo, which hides the shade and every panel.
 */
using UnityEngine;

public class InventroyItemInfos : MonoBehaviour {

	MyEquip targetEquip;
	public EquipDisplayer dressedTip;
	public EquipDisplayer packageItemTip;
	public ResolvedPanel resolvedPanel;
	public FragmengFromInfo fragmentFromInfo;
	public ResolvedConfirm resolvedConfirm;
	public GameObject shade;
	public ShowItemAdvanced showItemAdvanced;
	public ShowItemLevelUp showItemLevelUp;

	/// <summary>
	/// Hiding all panels first means a re-enabled view starts blank, not with the panels left open
	/// before it was disabled.
	/// </summary>
	void OnEnable(){
		dressedTip.gameObject.SetActive(false);
		packageItemTip.gameObject.SetActive(false);
		resolvedPanel.gameObject.SetActive(false);
		fragmentFromInfo.gameObject.SetActive(false);
		resolvedConfirm.gameObject.SetActive(false);
		showItemAdvanced.gameObject.SetActive(false);
		showItemLevelUp.gameObject.SetActive(false);
		InvertroyManager._showItemInfo += Handle_showItemInfo;
		InvertroyManager._closeItemInfo += Handle_closeItemInfo;
		InvertroyManager._showItemResolved += Handle_showItemresolved;
		InvertroyManager._showFragmentFromInfo += Handle_showFragmentFromInfo;
		InvertroyManager._showFragmentConfirm += Handle_showFragmentConfirm;
		InvertroyManager._showItemAdvanced += Handle_showItemAdvanced;
		InvertroyManager._showItemLevelUp += Handle_showItemLevelUp;
	}
	void OnDisable(){
		InvertroyManager._showItemInfo -= Handle_showItemInfo;
		InvertroyManager._closeItemInfo -= Handle_closeItemInfo;
		InvertroyManager._showItemResolved -= Handle_showItemresolved;
		InvertroyManager._showFragmentFromInfo -= Handle_showFragmentFromInfo;
		InvertroyManager._showFragmentConfirm -= Handle_showFragmentConfirm;
		InvertroyManager._showItemAdvanced -= Handle_showItemAdvanced;
		InvertroyManager._showItemLevelUp -= Handle_showItemLevelUp;
	}

	/// <summary>
	/// Goes through the manager's event instead of calling the close handler, so every subscriber
	/// to _closeItemInfo also closes.
	/// </summary>
	public void Close(){
		InvertroyManager.OnCloseItemInfo();
	}

	/// <summary>
	/// Level-up and advance views replace both tips but leave the shade on, because only
	/// Handle_closeItemInfo hides it.
	/// </summary>
	void Handle_showItemLevelUp (MyEquip equip)
	{
		dressedTip.gameObject.SetActive(false);
		packageItemTip.gameObject.SetActive(false);
		showItemLevelUp.gameObject.SetActive(true);
		showItemLevelUp.Show(equip);
	}
	void Handle_showItemAdvanced (MyEquip equip)
	{
		dressedTip.gameObject.SetActive(false);
		packageItemTip.gameObject.SetActive(false);
		showItemAdvanced.gameObject.SetActive(true);
		showItemAdvanced.Show(equip);
	}

	/// <summary>
	/// Fragment views hide only the package tip, so a dressed-item comparison tip stays visible.
	/// </summary>
	void Handle_showFragmentConfirm (MyEquip equip)
	{
		packageItemTip.gameObject.SetActive(false);
		resolvedConfirm.gameObject.SetActive(true);
		resolvedConfirm.Show(equip);
	}
	void Handle_showFragmentFromInfo (MyEquip equip)
	{
		packageItemTip.gameObject.SetActive(false);
		fragmentFromInfo.gameObject.SetActive(true);
		fragmentFromInfo.Show(equip);
		}
	void Handle_closeItemInfo ()
	{
		shade.SetActive(false);
		dressedTip.gameObject.SetActive(false);
		packageItemTip.gameObject.SetActive(false);
		resolvedPanel.gameObject.SetActive(false);
		fragmentFromInfo.gameObject.SetActive(false);
		resolvedConfirm.gameObject.SetActive(false);
		showItemAdvanced.gameObject.SetActive(false);
		showItemLevelUp.gameObject.SetActive(false);
	}

	/// <summary>
	/// Only the dressed tip is hidden here; the package tip stays beside the resolve panel.
	/// </summary>
	void Handle_showItemresolved (MyEquip equip)
	{
		dressedTip.gameObject.SetActive(false);
		resolvedPanel.gameObject.SetActive(true);
		resolvedPanel.Show(equip);
	}

	/// <summary>
	/// The parameter hides the targetEquip field, so every use below refers to the argument.
	/// </summary>
	void Handle_showItemInfo (MyEquip targetEquip, SelectItemType itemType)
	{
		shade.SetActive(true);
		packageItemTip.gameObject.SetActive(true);
		packageItemTip.Display(targetEquip, false);
		// Backpack items get a comparison tip and package buttons, hero items get hero buttons,
		// and any other item type gets only the basic tip.
		if( itemType == SelectItemType.InPackage){
			Equips tempItem = targetEquip.getEquipData().getEquipCube().GetComponent<Equips>();
			// Fragments and strengthen items are never worn, and items the current character can't
			// use are skipped, so the comparison tip appears only for wearable gear with something
			// already worn in that equip type.
			if(targetEquip.getEquipData().equipType != EquipType.Fragment && 
			   targetEquip.getEquipData().equipType != EquipType.Strengthen && 
			   InvertroyManager.canEquip(tempItem)){
				MyEquip dressedEquip = InvertroyManager.getCharacterEquip(targetEquip.getEquipData().equipType);
				if(dressedEquip != null){
					dressedTip.gameObject.SetActive(true);
					dressedTip.Display(dressedEquip, true);
				}
			}
			packageItemTip.ShowSelectPackageItem(targetEquip);
		}
		else if(itemType == SelectItemType.InHero){
			packageItemTip.ShowSelectHeroItem(targetEquip);
		}

	}

	/// <summary>
	/// Hides the panels directly, without raising _closeItemInfo, before the chest camera is shown.
	/// </summary>
	public void gotoChest(){
		Handle_closeItemInfo();
		UIController.Instance.showChestCamera();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
