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
    /// Sprite name InventroySlot.upSlot gives the star image of an empty cell.
    /// </summary>
    public const string emptyGridName = "0";

    /// <summary>
    /// 背包4*5: cells in the backpack.
    /// </summary>
    public const int gridTotal = 4 * 5;
}
