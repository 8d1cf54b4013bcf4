/*
 * Fills a fixed list of inventory slots from backpack data whenever the component is enabled or a
 * refresh event fires. OnEnable subscribes three static handlers, registers with InvertroyManager
 * when slots exist, then refreshes; OnDisable unsubscribes them. Each refresh sorts the backpacks
 * and gives slot i the i-th backpack.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class InventroyCreator : MonoBehaviour
{
	float id=0;

	public RectTransform slot;
	public Transform connect;
	public float distance;

	public List<InventroySlot> slots;

	bool isInit = false;

	List<Backpack> backPacks = new List<Backpack> (); 
	void Start ()
	{
		CreateSlots ();
	}

	void CreateSlots()
	{
	}

	void OnEnable()
	{

		EquipShopManager._openEquipShop += new EquipShopManager.OpenEquipShop (Handle_openEquipShop);
		MenuManager._showUpgrade += new MenuManager.ShowUpgradeHandler (Handle_showUpgrade);
		InvertroyManager._refreshAllSlots += new InvertroyManager.RefreshAllSlotsHandler (allSlotsRefrash);

		backPacks.Clear ();
		// With an empty slot list this component never becomes InvertroyManager.creator.
		if (slots.Count > 0) {
			InvertroyManager.creator = this;
		}

		allSlotsRefrash ();
	}

	void OnDisable()
	{
		EquipShopManager._openEquipShop -= new EquipShopManager.OpenEquipShop (Handle_openEquipShop);
		MenuManager._showUpgrade -= new MenuManager.ShowUpgradeHandler (Handle_showUpgrade);
		InvertroyManager._refreshAllSlots -= new InvertroyManager.RefreshAllSlotsHandler (allSlotsRefrash);
	}


	public void allSlotsRefrash ()
	{
		if (this.enabled) {

			backPacks = DataRead.getInstance ().getBackpackManager ().getAllBackInfoList ();
			backPacks.Sort ();
			int backPackCount = backPacks.Count;
			int len = slots.Count;

			for (int i = 0; i < len; i++) {
				// Slots past the backpack count get an empty backpack; with 3 backpacks and 5
				// slots, slots 3 and 4 are empty.
				if (i < backPackCount) {
					// In upgrade mode, fragments show as empty slots.
					if (InvertroyManager.operType == OperType.upgrade && backPacks [i].myEquip.getEquipData ().equipType == EquipType.Fragment) {
						slots [i].upSlot (Backpack.getEmptyBack ());
					} else {
						slots [i].upSlot (backPacks [i]);
					}
				} else {
					slots [i].upSlot (Backpack.getEmptyBack ());
				}
			}
		}
	}
	void Handle_showUpgrade(bool isOpen){ }
    void Handle_openEquipShop(List<EquipSellInfo> equipList, string shopName){ }
}
