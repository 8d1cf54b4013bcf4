using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The state objects of one gift button, switched by GiftManager.setGiftButtonGroup; specialButton
/// is optional.
/// </summary>
[System.Serializable]
public class GiftButtonGroup {

	public GameObject cantReceive;
	public GameObject canReceive;
	public GameObject hasReceive;
	public GameObject specialButton;

	/// <summary>
	/// Whether any slot of the gift in the payPackage table can be received: the player's total
	/// recharge has reached its payNum. Slots are numbered from 0 or 1 up to the first missing one.
	/// </summary>
	public static bool hasCanReceive(GiftId id){
		for (int i = 0; ; i++) {
			List<PayPackageData> rows = DataRead.getInstance().getPayPackageDataManager().getPayPackageList((int)id, i);
			if (rows == null) {
				if (i == 0) {
					continue;
				}
				return false;
			}
			if (PlayerData.getPlayerTotalRecharge() >= rows[0].payNum) {
				return true;
			}
		}
	}
}
