using UnityEngine;

/// <summary>
/// First-recharge gift tab (payPackage pack FirstRecharge). groups[i] is the button of the pack's
/// index i + 1; its receive button calls receive(i + 1).
/// </summary>
public class FirstRechargeGift : MonoBehaviour {

	public GiftButtonGroup[] groups;

	public static bool hasCanReceive(){
		return GiftButtonGroup.hasCanReceive(GiftId.FirstRecharge);
	}

	void OnEnable(){
		GiftButtonGroup.refresh(GiftId.FirstRecharge, groups);
	}

	public void receive(int index){
		GiftButtonGroup.receive(GiftId.FirstRecharge, index);
		GiftButtonGroup.refresh(GiftId.FirstRecharge, groups);
	}
}
