/// <summary>
/// Newcomer gift tab (payPackage pack NewPlayer).
/// </summary>
public class NewPlayerGift : GiftTab {

	protected override GiftId giftId { get { return GiftId.NewPlayer; } }

	public static bool hasCanReceive(){
		return hasAnyCanReceive(GiftId.NewPlayer);
	}
}
