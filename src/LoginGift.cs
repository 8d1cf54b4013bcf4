/// <summary>
/// Daily-login gift tab (payPackage pack Login), received once a day.
/// </summary>
public class LoginGift : GiftTab {

	protected override GiftId giftId { get { return GiftId.Login; } }

	public static bool hasCanReceive(){
		return hasAnyCanReceive(GiftId.Login);
	}
}
