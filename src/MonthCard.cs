/// <summary>
/// Month card gift tab (payPackage pack MonthCard), received once a day.
/// </summary>
public class MonthCard : GiftTab {

	protected override GiftId giftId { get { return GiftId.MonthCard; } }

	public static bool hasCanReceive(){
		return hasAnyCanReceive(GiftId.MonthCard);
	}
}
