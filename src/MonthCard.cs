using UnityEngine;

/// <summary>
/// Month card gift tab (payPackage pack MonthCard), received once a day. groups[i] is the button of the pack's
/// index i + 1; its receive button calls receive(i + 1).
/// </summary>
public class MonthCard : MonoBehaviour {

	public GiftButtonGroup[] groups;

	public static bool hasCanReceive(){
		return GiftButtonGroup.hasCanReceive(GiftId.MonthCard);
	}

	void OnEnable(){
		GiftButtonGroup.refresh(GiftId.MonthCard, groups);
	}

	public void receive(int index){
		GiftButtonGroup.receive(GiftId.MonthCard, index);
		GiftButtonGroup.refresh(GiftId.MonthCard, groups);
	}
}
