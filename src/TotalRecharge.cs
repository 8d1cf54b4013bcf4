using UnityEngine;

/// <summary>
/// Cumulative-recharge gift tab (payPackage pack TotalRecharge). groups[i] is the button of the pack's
/// index i + 1; its receive button calls receive(i + 1).
/// </summary>
public class TotalRecharge : MonoBehaviour {

	public GiftButtonGroup[] groups;

	public static bool hasCanReceive(){
		return GiftButtonGroup.hasCanReceive(GiftId.TotalRecharge);
	}

	void OnEnable(){
		GiftButtonGroup.refresh(GiftId.TotalRecharge, groups);
	}

	public void receive(int index){
		GiftButtonGroup.receive(GiftId.TotalRecharge, index);
		GiftButtonGroup.refresh(GiftId.TotalRecharge, groups);
	}
}
