using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The state objects of one gift button, switched by GiftManager.setGiftButtonGroup; specialButton
/// is optional. The statics hold the receive rules the five gift tabs share.
/// </summary>
[System.Serializable]
public class GiftButtonGroup {

	public GameObject cantReceive;
	public GameObject canReceive;
	public GameObject hasReceive;
	public GameObject specialButton;

	/// <summary>
	/// Whether any slot of the gift in the payPackage table can be received now. Slots are numbered
	/// from 0 or 1 up to the first missing one.
	/// </summary>
	public static bool hasCanReceive(GiftId id){
		for (int i = 0; ; i++) {
			if (getPack(id, i) == null) {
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

	/// <summary>
	/// A slot is received once (the login gift and the month card once a day); before that it can
	/// be received when the player's total recharge has reached the slot's payNum.
	/// </summary>
	public static GiftStatus getStatus(GiftId id, int index){
		List<PayPackageData> rows = getPack(id, index);
		if (rows == null) {
			return GiftStatus.CantReceive;
		}
		string day = TactilePlayerData.GetString(ReceivedKey(id, index), string.Empty);
		if (day != string.Empty && (!isDaily(id) || day == Today())) {
			return GiftStatus.HasReveice;
		}
		return PlayerData.getPlayerTotalRecharge() >= rows[0].payNum ? GiftStatus.CanReceive : GiftStatus.CantReceive;
	}

	/// <summary>
	/// Grants the slot's rows if it can be received, marks it received and refreshes the red dot.
	/// </summary>
	public static void receive(GiftId id, int index){
		if (getStatus(id, index) != GiftStatus.CanReceive) {
			return;
		}
		TactilePlayerData.SetString(ReceivedKey(id, index), Today());
		GiftManager.receiveGift(id, index);
		GiftTips.OnCheckGiftTips(new List<GiftId> { id });
	}

	/// <summary>
	/// Shows the state of each slot: groups[i] is the pack's index i + 1.
	/// </summary>
	public static void refresh(GiftId id, GiftButtonGroup[] groups){
		for (int i = 0; i < groups.Length; i++) {
			GiftManager.setGiftButtonGroup(groups[i], getStatus(id, i + 1));
		}
	}

	static List<PayPackageData> getPack(GiftId id, int index){
		return DataRead.getInstance().getPayPackageDataManager().getPayPackageList((int)id, index);
	}

	static bool isDaily(GiftId id){
		return id == GiftId.Login || id == GiftId.MonthCard;
	}

	static string ReceivedKey(GiftId id, int index){
		return "GiftReceived" + (int)id + "_" + index;
	}

	static string Today(){
		return DataRead.getInstance().getOtherDataManager().timeData.getTime().ToString("yyyyMMdd");
	}
}
