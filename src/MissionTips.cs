/// <summary>
/// Static event hub of the mission notification. The On method calls its subscribers only when
/// there are some.
/// </summary>
public class MissionTips
{
    public delegate void CheckMissionTipsHandler(bool hasReward);
    public static event CheckMissionTipsHandler _checkMissionTips;
    public static void OnCheckMissionTips(bool hasReward)
    {
        if (_checkMissionTips != null)
        {
            _checkMissionTips(hasReward);
        }
    }
}
