/// <summary>
/// Argument of a scroll-finished handler (EquipGroupSwitch.Handle_scrollFinished); the handler
/// reads nothing from it.
/// </summary>
public class ScrollInfos
{
}
