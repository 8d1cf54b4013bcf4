/// <summary>
/// Static event hub of the paging scroll views. Each On method calls its subscribers only when there
/// are some.
/// </summary>
public class ScrollViewManager
{
    public delegate void ScrollStartHandler();
    public static event ScrollStartHandler _scrollStart;
    public static void OnScrollStart()
    {
        if (_scrollStart != null)
        {
            _scrollStart();
        }
    }

    public delegate void MoveRightHandler();
    public static event MoveRightHandler _moveRight;
    public static void OnMoveRight()
    {
        if (_moveRight != null)
        {
            _moveRight();
        }
    }
}
