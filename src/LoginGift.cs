using UnityEngine;

/// <summary>
/// Daily-login gift tab (payPackage pack Login), received once a day. groups[i] is the button of the pack's
/// index i + 1; its receive button calls receive(i + 1).
/// </summary>
public class LoginGift : MonoBehaviour {

	public GiftButtonGroup[] groups;

	public static bool hasCanReceive(){
		return GiftButtonGroup.hasCanReceive(GiftId.Login);
	}

	void OnEnable(){
		GiftButtonGroup.refresh(GiftId.Login, groups);
	}

	public void receive(int index){
		GiftButtonGroup.receive(GiftId.Login, index);
		GiftButtonGroup.refresh(GiftId.Login, groups);
	}
}
