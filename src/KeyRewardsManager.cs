/// <summary>
/// Static event hub of the key rewards screen. The On method calls its subscribers only when there
/// are some.
/// </summary>
public class KeyRewardsManager
{
    public delegate void KeyRewardInterfaceHandler(bool isOpen);
    public static event KeyRewardInterfaceHandler _keyRewardInterface;
    public static void OnKeyRewardInterface(bool isOpen)
    {
        if (_keyRewardInterface != null)
        {
            _keyRewardInterface(isOpen);
        }
    }
}
