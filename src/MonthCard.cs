/// <summary>
/// Month card gift (payPackage pack MonthCard).
/// </summary>
public static class MonthCard {

	public static bool hasCanReceive(){
		return GiftButtonGroup.hasCanReceive(GiftId.MonthCard);
	}
}
