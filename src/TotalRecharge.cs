/// <summary>
/// Cumulative-recharge gift (payPackage pack TotalRecharge).
/// </summary>
public static class TotalRecharge {

	public static bool hasCanReceive(){
		return GiftButtonGroup.hasCanReceive(GiftId.TotalRecharge);
	}
}
