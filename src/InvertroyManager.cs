/*
 * Acts as the static hub for inventory actions: it holds the selected and target slot images, the
 * current character and the operation mode. It moves equipment between the backpack, the
 * character's worn slots and the upgrade slots through the managers returned by DataRead. Slots
 * are identified by parsing their image names as integers. Index helpers on BackpackManager decide
 * whether an index is a backpack cell, a worn slot or the strengthen slot. The string "Slot" marks
 * an empty equip slot. After each move it updates the 3D player model and refreshes all slots
 * through creator, and it relays UI requests to listeners through static events.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InvertroyManager : MonoBehaviour
{
	public delegate void SelectHandler ();
	/// <summary>
	/// All events are static, so listeners must unsubscribe when disabled or they keep being
	/// called.
	/// </summary>
	public static event SelectHandler _select;

	public delegate void FinishedHandler ();
	public static event FinishedHandler _finished;
	
	public delegate void ShowItemResolved (MyEquip equip);
	public static event ShowItemResolved _showItemResolved;

	public delegate void ShowItemAdvanced (MyEquip equip);
	public static event ShowItemAdvanced _showItemAdvanced;

	public delegate void ShowItemLevelUp (MyEquip equip);
	public static event ShowItemLevelUp _showItemLevelUp;

	public delegate void ShowFragmentFromInfo (MyEquip equip);
	public static event ShowFragmentFromInfo _showFragmentFromInfo;

	public delegate void ShowFragmentConfirm (MyEquip equip);
	public static event ShowFragmentConfirm _showFragmentConfirm;
	
	public delegate void ShowItemInfo (MyEquip equip, SelectItemType itemType);
	public static event ShowItemInfo _showItemInfo;
	
	public delegate void CloseItemInfo ();
	public static event CloseItemInfo _closeItemInfo;

	public delegate void RefreshAllSlotsHandler ();
	public static event RefreshAllSlotsHandler _refreshAllSlots;
	
	public delegate void RefreshSlotsHandler ();
	public static event RefreshSlotsHandler _refreshSlots;

	public delegate void CanUpgradeHandler (int price);
	public static event CanUpgradeHandler _canUpgrade;
	
	public delegate void ResetUpgradeHandler ();
	public static event ResetUpgradeHandler _resetUpgrade;
	
	public delegate void ShowResetButton ();
	public static event ShowResetButton _showResetButton;

	public static EnterExitWork enterExitWork;
	public static Image selectSlot;
	public static Image targetSlot;

	/// <summary>
	/// Used by every successful move to redraw the slots; AddItem is the only caller here that
	/// checks it for null.
	/// </summary>
	public static InventroyCreator creator = null;
	[HideInInspector]
	public static Characters character;
	public static OperType operType;

	//set character
	public static void SetCharacter(Characters _character){
		character = _character;
	}

	//set select Item slot
	public static void SetSelectSlot(Image slot, SelectItemType selectItemType){
		selectSlot = slot; 
		int slotIndex = System.Convert.ToInt32(slot.name);
		MyEquip equip = null;

		if(BackpackManager.isInBackpack(slotIndex))
		{
			InventroySlot slt = slot.GetComponentInParent<InventroySlot>();
			if(slt.back.itemType == ItemType.Equip && slt.back.count > 0){
				equip = slt.back.myEquip;
			}
		}
		else if(operType == OperType.dress && BackpackManager.isPlayerWearEquipIndex(slotIndex)){
			equip = DataRead.getInstance().getPlayerEquipManager().getMyEquipByIndex(character, slotIndex);
		}
		else if(operType == OperType.upgrade && DataRead.getInstance().getUpEquipDataManager().isUpSoltsIndex(slotIndex)){
			string equipId = DataRead.getInstance().getUpEquipDataManager().getUpSoltsValueByIndex(slotIndex);
			equip = DataRead.getInstance().getEquipDataManager().getMyEquip(equipId);
		}
		if(equip != null){
			OnShowItemInfo(equip, selectItemType);
		}
	}

	//set target Item slot
	public static void SetTargetSlot(Image slot){
		if(selectSlot != null){
			targetSlot = slot; 
		}
	}
	//clear target slot item.
	public static void ClearTargetSlot(){
		if(selectSlot){
			targetSlot = null;
		}
	}
	//clear select slot item.
	public static void ClearSelectSlot(){
		selectSlot = null;
		OnFinished();
	}
	//add new item to backpack.
	public static void AddItem(EquipData equipData, int count = 1){
		string equipId = equipData.model;
		if(equipData.equipType == EquipType.Strengthen ||
		   equipData.equipType == EquipType.Fragment){
			List<string> strengthEquips = DataRead.getInstance().getBackpackManager().getPropListById(ItemType.Equip, equipData.id);
			if(strengthEquips.Count > 0){
				string backpackEquipId = strengthEquips[0];
				DataRead.getInstance().getBackpackManager().putIn(backpackEquipId, equipData.id, count, ItemType.Equip);
			}else if(DataRead.getInstance().getBackpackManager().hasEmpty()) {
				MyEquip tryEquip = DataRead.getInstance().getEquipDataManager().creatNewEquip(equipId);
				DataRead.getInstance().getBackpackManager().putIn(tryEquip.Id, equipData.id, count, ItemType.Equip);
			}
		}else {
			while(count > 0){
				if(DataRead.getInstance().getBackpackManager().hasEmpty()){
					MyEquip equip = DataRead.getInstance().getEquipDataManager().creatNewEquip(equipId);
					DataRead.getInstance().getBackpackManager().putIn(equip.Id, -1, 1, ItemType.Equip);
					count --;
				}else{
					break;
				}
			}
		}
		if(creator!=null)
			creator.allSlotsRefrash();
	}
	//get target equip's equip
	public static MyEquip getCharacterEquip(EquipType equipType){
		string curEquipId = DataRead.getInstance().getPlayerEquipManager().getPlayerEquipData(character).getEquipId(equipType);
		return DataRead.getInstance().getEquipDataManager().getMyEquip(curEquipId);
	}
	//put equip on character
	public static void dressEquip(MyEquip myEquip){
		string putOutEquipId = "Slot";
		EquipType putOutEquipType = myEquip.getEquipData().equipType;
		DataRead.getInstance().getBackpackManager().takeOut(myEquip.Id, 1, false);
		
		// An Assassin's weapon fills the Weapon slot, then the Shield slot, and once both are full
		// it replaces the weaker one. With weapon power 120 and shield power 80 it replaces the
		// shield; on a tie it also replaces the shield.
		if(character == Characters.Assassin && myEquip.getEquipData().equipType == EquipType.Weapon){
			PlayerEquipData currPlayerEquipData = DataRead.getInstance().getPlayerEquipManager().getPlayerEquipData(character);
			if(!currPlayerEquipData.hasEquip(EquipType.Weapon) ){
				putOutEquipId = DataRead.getInstance().getPlayerEquipManager().putInEquip(character, myEquip.Id, EquipType.Weapon);
			}else if(!currPlayerEquipData.hasEquip(EquipType.Shield) ){
				putOutEquipId = DataRead.getInstance().getPlayerEquipManager().putInEquip(character, myEquip.Id, EquipType.Shield);
				putOutEquipType = EquipType.Shield;
			}else{
				MyEquip tempWeapon = DataRead.getInstance().getEquipDataManager().getMyEquip(currPlayerEquipData.Weapon);
				MyEquip tempShield = DataRead.getInstance().getEquipDataManager().getMyEquip(currPlayerEquipData.Shield);
				if(tempWeapon.getPower() >= tempShield.getPower()){
					putOutEquipId = DataRead.getInstance().getPlayerEquipManager().putInEquip(character, myEquip.Id, EquipType.Shield);
					putOutEquipType = EquipType.Shield;
				}else{
					putOutEquipId = DataRead.getInstance().getPlayerEquipManager().putInEquip(character, myEquip.Id, EquipType.Weapon);
				}
			}
		}else{
			putOutEquipId = DataRead.getInstance().getPlayerEquipManager().putInEquip(character, myEquip.Id, myEquip.getEquipData().equipType);
		}
		if(putOutEquipId != "Slot")
		{
			DataRead.getInstance().getBackpackManager().putIn(putOutEquipId, -1,1,ItemType.Equip);
		}
		// putOutEquipType tracks the slot that was actually used, so the model updates the shield
		// when the weapon went there.
		changePlayerEquip(putOutEquipType);
		creator.allSlotsRefrash();

		// The equip tutorial tip fires only on the first successful equip and is then marked done.
		if(HelpManager.HasFinishedEquip == 0){
			HelpManager.OnFinishedEquipTip();
			HelpManager.HasFinishedEquip = 1;
		}
					
	}
	//get target equip's equip off
	public static void dressOffEquip(MyEquip myEquip){
		// Unequipping is blocked during the tutorial.
		if(DataRead.getInstance().getOtherDataManager().isTutorial()){
			return ;
		}
		EquipType putOutEquipType = myEquip.getEquipData().equipType;
		// For an Assassin, a weapon may sit in the Shield slot, so the slot is found by comparing
		// ids. If neither slot matches, it stays Weapon.
		if(character == Characters.Assassin && myEquip.getEquipData().equipType == EquipType.Weapon){
			PlayerEquipData currPlayerEquipData = DataRead.getInstance().getPlayerEquipManager().getPlayerEquipData(character);
			MyEquip tempWeapon = DataRead.getInstance().getEquipDataManager().getMyEquip(currPlayerEquipData.Weapon);
			MyEquip tempShield = DataRead.getInstance().getEquipDataManager().getMyEquip(currPlayerEquipData.Shield);

			if(tempWeapon.Id == myEquip.Id){
				putOutEquipType = EquipType.Weapon;
			}else if(tempShield.Id == myEquip.Id){
				putOutEquipType = EquipType.Shield;
			}
		}else{
			putOutEquipType = myEquip.getEquipData().equipType;
		}

		string putOutEquipId = DataRead.getInstance().getPlayerEquipManager().takeOutEquip(character, putOutEquipType);
		DataRead.getInstance().getBackpackManager().putIn(putOutEquipId, -1,1,ItemType.Equip);
		changePlayerEquip(putOutEquipType);
		creator.allSlotsRefrash();
	}
	//update equip from hero equip
	public static void selectEquipUpFromHero(){
		int slotIndex = System.Convert.ToInt32(selectSlot.name);
		string equipId = DataRead.getInstance().getPlayerEquipManager().takeOutEquip(character, slotIndex);
		DataRead.getInstance().getUpEquipDataManager().setNeedUpEquipId(equipId, slotIndex);
		if(DataRead.getInstance().getUpEquipDataManager().needUpEquipId != "Slot"){
			GameObject.FindObjectOfType<Settings>().Invoke("UpEquipButton",0.1f);
		}
	}
	//update equip from package.
	public static void selectEquipUpFromPackage(){
		InventroySlot btl = selectSlot.gameObject.GetComponentInParent<InventroySlot>();

		int slotIndex = System.Convert.ToInt32(selectSlot.name);
		DataRead.getInstance().getBackpackManager().takeOut(btl.back.key, 1, false);
		DataRead.getInstance().getUpEquipDataManager().setNeedUpEquipId(btl.back.key, slotIndex);
		if(DataRead.getInstance().getUpEquipDataManager().needUpEquipId != "Slot"){
			GameObject.FindObjectOfType<Settings>().Invoke("UpEquipButton",0.1f);
		}
	}
	//move item
	public static void moveItemOver(){
		if(selectSlot != null && targetSlot == null && enterExitWork.isEnter()){
			targetSlot = creator.slots[0].star;
		}

		//move item event
		if(selectSlot != null && targetSlot != null ){

			int currentIndex = System.Convert.ToInt32(selectSlot.name);
			int targetIndex = System.Convert.ToInt32(targetSlot.name);
			
			// In dress mode, dragging a worn slot onto a backpack cell unequips it, but only when
			// that slot holds an equip.
			if(operType == OperType.dress && BackpackManager.isPlayerWearEquipIndex(currentIndex) && BackpackManager.isInBackpack(targetIndex))
			{
				if(DataRead.getInstance().getPlayerEquipManager().HasEquip(character, currentIndex)){
					string putOutEquipId = DataRead.getInstance().getPlayerEquipManager().takeOutEquip(character, currentIndex);
					DataRead.getInstance().getBackpackManager().putIn(putOutEquipId, -1,1,ItemType.Equip);
					changePlayerEquip(currentIndex);
					creator.allSlotsRefrash();
				}
			}
			else if(operType == OperType.dress && BackpackManager.isPlayerWearEquipIndex(targetIndex) && BackpackManager.isInBackpack(currentIndex))
			{
				InventroySlot btl = selectSlot.gameObject.GetComponentInParent<InventroySlot>();
				if(btl.back.itemType == ItemType.Equip && btl.back.count > 0){
					MyEquip equip = btl.back.myEquip;
					Equips currentEquip = equip.getEquipData().getEquipCube().GetComponent<Equips>();

					if(canEquip(currentEquip)){
						EquipType targetEquipTypeF = BackpackManager.getPlayerWearEquipTypeByIndex(targetIndex);

						if(currentEquip.equipType == targetEquipTypeF
						   || character == Characters.Assassin && targetEquipTypeF == EquipType.Shield && currentEquip.equipType == EquipType.Weapon){
							DataRead.getInstance().getBackpackManager().takeOut(equip.Id, 1, false);
							
							string putOutEquipId = DataRead.getInstance().getPlayerEquipManager().putInEquip(character, equip.Id, targetEquipTypeF);
							if(putOutEquipId != "Slot")
							{
								DataRead.getInstance().getBackpackManager().putIn(putOutEquipId, -1,1,ItemType.Equip);
							}
							changePlayerEquip(targetIndex);
							creator.allSlotsRefrash();
							if(HelpManager.HasFinishedEquip == 0){
								HelpManager.OnFinishedEquipTip();
								HelpManager.HasFinishedEquip = 1;
							}
							return;
						}
					}
				}
			}
			else if(operType == OperType.dress && targetIndex == BackpackManager.getStrengthenEquipIndex())
			{
				if(BackpackManager.isPlayerWearEquipIndex(currentIndex) )
				{
					if(DataRead.getInstance().getPlayerEquipManager().HasEquip(character, currentIndex)){
						string equipId = DataRead.getInstance().getPlayerEquipManager().takeOutEquip(character, currentIndex);
						DataRead.getInstance().getUpEquipDataManager().setNeedUpEquipId(equipId, currentIndex);
					}
				}

				else if(BackpackManager.isInBackpack(currentIndex)){
					InventroySlot btl = selectSlot.gameObject.GetComponentInParent<InventroySlot>();
					if(btl.back.itemType == ItemType.Equip && btl.back.count > 0 && btl.back.myEquip.getEquipData().equipType != EquipType.Strengthen){
						DataRead.getInstance().getBackpackManager().takeOut(btl.back.key, 1, false);
						DataRead.getInstance().getUpEquipDataManager().setNeedUpEquipId(btl.back.key, currentIndex);
					}

				}
				
				// This check runs even if nothing moved in this call, so a needed-upgrade id set
				// earlier also opens the upgrade view.
				if(DataRead.getInstance().getUpEquipDataManager().needUpEquipId != "Slot")
				{
					GameObject.FindObjectOfType<Settings>().Invoke("UpEquipButton",0.1f);
				}
			}

			else if(operType == OperType.upgrade)
			{
				if(BackpackManager.isInBackpack(currentIndex) && DataRead.getInstance().getUpEquipDataManager().isUpSoltsIndex(targetIndex)){

					InventroySlot btl = selectSlot.gameObject.GetComponentInParent<InventroySlot>();
					if(btl.back.itemType == ItemType.Equip && btl.back.count > 0){
						DataRead.getInstance().getBackpackManager().takeOut(btl.back.key, 1, false);
						int targetSoltsIndex = DataRead.getInstance().getUpEquipDataManager().getSoltIndex(targetIndex);
						string putOutEquipId = DataRead.getInstance().getUpEquipDataManager().getUpSoltsValue(targetSoltsIndex);
						DataRead.getInstance().getUpEquipDataManager().setUpSoltsValue(targetSoltsIndex, btl.back.key);
						if(putOutEquipId != "Slot")
						{
							DataRead.getInstance().getBackpackManager().putIn(putOutEquipId, -1,1,ItemType.Equip);
						}	
						
						GameObject.FindObjectOfType<UpEquip>().upSolt();
						targetSlot.GetComponentInParent<UpgradeSlot>().upSlot();
						creator.allSlotsRefrash();
					}
				}else if (BackpackManager.isInBackpack(targetIndex) && DataRead.getInstance().getUpEquipDataManager().isUpSoltsIndex(currentIndex)){

					int targetSoltsIndex = DataRead.getInstance().getUpEquipDataManager().getSoltIndex(currentIndex);
					string putOutEquipId = DataRead.getInstance().getUpEquipDataManager().getUpSoltsValue(targetSoltsIndex);
					DataRead.getInstance().getUpEquipDataManager().setUpSoltsValue(targetSoltsIndex, "Slot");
					if(putOutEquipId != "Slot")
					{
						DataRead.getInstance().getBackpackManager().putIn(putOutEquipId, -1,1,ItemType.Equip);
					}

					GameObject.FindObjectOfType<UpEquip>().upSolt();
					selectSlot.GetComponentInParent<UpgradeSlot>().upSlot();
					creator.allSlotsRefrash();
				}
			}
			
		}
	}

	/// <summary>
	/// Finds the player object by matching its name to the character enum's name and tells its
	/// PlayerEquips to redraw that equip type.
	/// </summary>
	private static void changePlayerEquip(EquipType equipType){
		GameObject[] playerObjs = GameObject.FindGameObjectsWithTag("Player");
		foreach(GameObject playerObj in playerObjs){
			if(playerObj.name == character.ToString()){
				playerObj.GetComponent<PlayerEquips>().upEquip(equipType, true);
			}
		}
	}
	
	/// <summary>
	/// Recomputes the matching player's data and passes the Players component to MenuManager so the
	/// menu shows the new values.
	/// </summary>
	private static void RefreshData(){
		GameObject[] playerObjs = GameObject.FindGameObjectsWithTag("Player");
		foreach(GameObject playerObj in playerObjs){
			if(playerObj.name == character.ToString()){
				Players player = playerObj.GetComponent<Players>();
				player.player.RefreshData();
				MenuManager.OnRefreshData(player);
			}
		}
	}
	/// <summary>
	/// Converts a worn-slot index to its equip type first.
	/// </summary>
	private static void changePlayerEquip(int equipIndex){
		EquipType equipType = BackpackManager.getPlayerWearEquipTypeByIndex(equipIndex);
		changePlayerEquip(equipType);
	}
	//characterPutInEquip
	public static bool characterPutInEquip(string equipId, EquipType equipType){
		if(character != Characters.none){
			DataRead.getInstance().getPlayerEquipManager().putInEquip(character, equipId, equipType);
			return true;
		}
		return false;
	}
	//bool canEquip
	public static bool canEquip(Equips item){
		for(int i = 0; i < item.classType.Count; i ++){
			if( item.classType[i] == character ){
				return true;
			}
		}
		return false;
	}

	public static void OnSelect () {
		if (_select!= null) {
			_select();
		}
	}
	/// <summary>
	/// Listeners run before the info panels close and before the target is cleared.
	/// </summary>
	public static void OnFinished () {
		if (_finished != null) {
			_finished();
		}
		OnCloseItemInfo();
		targetSlot = null;
	}

	public static void OnShowItemResolved (MyEquip equip) {
		if (_showItemResolved!= null) {
			_showItemResolved(equip);
		}
	}
	
	public static void OnShowItemAdvanced (MyEquip equip) {
		if (_showItemAdvanced!= null) {
			_showItemAdvanced(equip);
		}
	}

	public static void OnShowItemLevelUp (MyEquip equip) {
		if (_showItemLevelUp!= null) {
			_showItemLevelUp(equip);
		}
	}

		
	public static void OnShowFragmentFromInfo (MyEquip equip) {
		if (_showFragmentFromInfo!= null) {
			_showFragmentFromInfo(equip);
		}
	}
	
	public static void OnShowFragmentConfirm (MyEquip equip) {
		if (_showFragmentConfirm!= null) {
			_showFragmentConfirm(equip);
		}
	}

	public static void OnShowItemInfo (MyEquip equip, SelectItemType itemType ) {
		if (_showItemInfo!= null) {
			_showItemInfo(equip, itemType);
		}
	}
	/// <summary>
	/// Builds a MyEquip from the model name with getTestMyEquip, so callers holding only an Equips
	/// component can open the info panel.
	/// </summary>
	public static void OnShowItemInfo (Equips equip, SelectItemType itemType) {
		OnShowItemInfo (MyEquip.getTestMyEquip (equip.model), itemType);
	}
	
	public static void OnCloseItemInfo () {
		if (_closeItemInfo!= null) {
			_closeItemInfo();
		}
	}

	
	public static void OnRefreshAllSlots () {
		if (_refreshAllSlots!= null) {
			_refreshAllSlots();
		}
	}

	
	public static void OnRefreshSlots () {
		if (_refreshSlots!= null) {
			_refreshSlots();
		}
	}

	public static void OnCanUpgrade (int price) {
		if (_canUpgrade!= null) {
			_canUpgrade(price);
		}
	}

	public static void OnResetUpgrade () {
		if (_resetUpgrade!= null) {
			_resetUpgrade();
		}
	}

	public static void OnShowResetButton () {
		if (_showResetButton!= null) {
			_showResetButton();
		}
	}
}
