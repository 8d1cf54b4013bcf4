/// <summary>
/// Newcomer gift (payPackage pack NewPlayer).
/// </summary>
public static class NewPlayerGift {

	public static bool hasCanReceive(){
		return GiftButtonGroup.hasCanReceive(GiftId.NewPlayer);
	}
}
