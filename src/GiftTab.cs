using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One tab of the gift panel, showing the slots of its payPackage pack. groups[i] is the button of
/// the pack's index i + 1; its receive button calls receive(i + 1).
/// </summary>
public abstract class GiftTab : MonoBehaviour {

	public GiftButtonGroup[] groups;

	protected abstract GiftId giftId { get; }

	void OnEnable(){
		refresh();
	}

	/// <summary>
	/// Grants the slot's rows if it can be received, marks it received and refreshes the red dot.
	/// </summary>
	public void receive(int index){
		if (getStatus(giftId, index) == GiftStatus.CanReceive) {
			TactilePlayerData.SetString(ReceivedKey(giftId, index), Today());
			GiftManager.receiveGift(giftId, index);
			GiftTips.OnCheckGiftTips(new List<GiftId> { giftId });
		}
		refresh();
	}

	void refresh(){
		for (int i = 0; i < groups.Length; i++) {
			GiftManager.setGiftButtonGroup(groups[i], getStatus(giftId, i + 1));
		}
	}

	/// <summary>
	/// Whether any slot of the gift in the payPackage table can be received now. Slots are numbered
	/// from 0 or 1 up to the first missing one.
	/// </summary>
	protected static bool hasAnyCanReceive(GiftId id){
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
	static GiftStatus getStatus(GiftId id, int index){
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
