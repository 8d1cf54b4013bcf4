/// <summary>
/// First-recharge gift tab (payPackage pack FirstRecharge).
/// </summary>
public class FirstRechargeGift : GiftTab {

	protected override GiftId giftId { get { return GiftId.FirstRecharge; } }

	public static bool hasCanReceive(){
		return hasAnyCanReceive(GiftId.FirstRecharge);
	}
}
