/// <summary>
/// Static event hub of the "skill points to spend" hint, raised after a hero levels up. SetSp calls
/// its subscribers only when there are some.
/// </summary>
public class SpTipManager
{
    public delegate void SetSpHandler();
    public static event SetSpHandler _setSp;
    public static void SetSp()
    {
        if (_setSp != null)
        {
            _setSp();
        }
    }
}
