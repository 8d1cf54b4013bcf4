/// <summary>
/// Daily-login gift (payPackage pack Login).
/// </summary>
public static class LoginGift {

	public static bool hasCanReceive(){
		return GiftButtonGroup.hasCanReceive(GiftId.Login);
	}
}
