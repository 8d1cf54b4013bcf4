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
	/// Status of slot index of a gift in the payPackage table: the saved status (key
	/// "gift_&lt;id&gt;_&lt;index&gt;") once received, otherwise receivable when the player's total recharge
	/// has reached the slot's payNum.
	/// </summary>
	public static GiftStatus getStatus(GiftId id, int index){
		List<PayPackageData> rows = DataRead.getInstance().getPayPackageDataManager().getPayPackageList((int)id, index);
		GiftStatus saved = (GiftStatus)TactilePlayerData.GetInt("gift_" + (int)id + "_" + index, (int)GiftStatus.CantReceive);
		if (saved == GiftStatus.HasReveice || rows == null) {
			return saved;
		}
		return PlayerData.getPlayerTotalRecharge() >= rows[0].payNum ? GiftStatus.CanReceive : GiftStatus.CantReceive;
	}

	/// <summary>
	/// Whether any slot of the gift can be received; slots are numbered from 0 or 1 up to the first
	/// missing one.
	/// </summary>
	public static bool hasCanReceive(GiftId id){
		for (int i = 0; ; i++) {
			if (DataRead.getInstance().getPayPackageDataManager().getPayPackageList((int)id, i) == null) {
				if (i == 0) {
					continue;
				}
				return false;
			}
			if (getStatus(id, i) == GiftStatus.CanReceive) {
				return true;
			}
		}
	}
}
