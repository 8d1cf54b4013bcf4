using UnityEngine;

/// <summary>
/// Newcomer gift tab (payPackage pack NewPlayer). groups[i] is the button of the pack's
/// index i + 1; its receive button calls receive(i + 1).
/// </summary>
public class NewPlayerGift : MonoBehaviour {

	public GiftButtonGroup[] groups;

	public static bool hasCanReceive(){
		return GiftButtonGroup.hasCanReceive(GiftId.NewPlayer);
	}

	void OnEnable(){
		GiftButtonGroup.refresh(GiftId.NewPlayer, groups);
	}

	public void receive(int index){
		GiftButtonGroup.receive(GiftId.NewPlayer, index);
		GiftButtonGroup.refresh(GiftId.NewPlayer, groups);
	}
}
