/// <summary>
/// Game-wide constants: time scales for battle and menus, and the backpack grid.
/// </summary>
public static class MySettings
{
    /// <summary>
    /// Time.timeScale in battle; the speed toggle in UiManager shows "X1" at 2 and "X2" at 3.
    /// </summary>
    public const float BattleScale = 2f;

    /// <summary>
    /// Time.timeScale outside battle.
    /// </summary>
    public const float NormalScale = 1f;

    /// <summary>
    /// Name of the empty-grid sprite, which no backpack cell's star image shows: upSlot gives the star
    /// of an empty cell and of an unstarred item alike the sprite "0", so "0" here would make new
    /// items unselectable. Empty cells are passed over by InvertroyManager.SetSelectSlot (count 0).
    /// </summary>
    public const string emptyGridName = "emptyGrid";

    /// <summary>
    /// 背包4*5: cells in the backpack.
    /// </summary>
    public const int gridTotal = 4 * 5;
}
