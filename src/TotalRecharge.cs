/// <summary>
/// Cumulative-recharge gift tab (payPackage pack TotalRecharge).
/// </summary>
public class TotalRecharge : GiftTab {

	protected override GiftId giftId { get { return GiftId.TotalRecharge; } }

	public static bool hasCanReceive(){
		return hasAnyCanReceive(GiftId.TotalRecharge);
	}
}
