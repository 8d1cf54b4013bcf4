/// <summary>
/// First-recharge gift (payPackage pack FirstRecharge).
/// </summary>
public static class FirstRechargeGift {

	public static bool hasCanReceive(){
		return GiftButtonGroup.hasCanReceive(GiftId.FirstRecharge);
	}
}
