/// <summary>
/// A counter that goes back to its maximum every calendar day of the server clock, such as the
/// energy refills the player may buy (5) or the tower fights (3). Saved under key + "Value" and
/// key + "Time" (the timestamp of the day the value belongs to). Until the server time can be
/// read nothing resets.
/// </summary>
public class EveryDayResetData
{
    private string _valueKey;
    private string _timeKey;
    private getCurrentTimeStamp _getTimeStamp;
    private isCanGetCurrentTimeStamp _canGetTime;
    private int _maxValue;

    public EveryDayResetData(string key, getCurrentTimeStamp getTimeStamp, isCanGetCurrentTimeStamp canGetTime)
    {
        _valueKey = key + "Value";
        _timeKey = key + "Time";
        _getTimeStamp = getTimeStamp;
        _canGetTime = canGetTime;
    }

    /// <summary>
    /// Sets the daily maximum; a counter never saved starts full.
    /// </summary>
    public void init(int maxValue)
    {
        _maxValue = maxValue;
    }

    public int getValue()
    {
        checkReset();
        return TactilePlayerData.GetInt(_valueKey, _maxValue);
    }

    public int getMaxValue()
    {
        return _maxValue;
    }

    /// <summary>
    /// Uses up value for today; the counter does not go below 0.
    /// </summary>
    public void delValue(int value)
    {
        checkReset();
        int left = TactilePlayerData.GetInt(_valueKey, _maxValue) - value;
        TactilePlayerData.SetInt(_valueKey, left < 0 ? 0 : left);
        // A counter used before its first reset belongs to the day it was used on.
        if (!TactilePlayerData.HasKey(_timeKey))
        {
            TactilePlayerData.SetInt(_timeKey, _getTimeStamp());
        }
    }

    /// <summary>
    /// Refills to the maximum when the server date differs from the saved day, forward or back.
    /// </summary>
    private void checkReset()
    {
        if (!_canGetTime())
            return;
        int now = _getTimeStamp();
        int last = TactilePlayerData.GetInt(_timeKey, -1);
        if (last == -1 || UnixTime.ConvertIntDateTime(last).Date != UnixTime.ConvertIntDateTime(now).Date)
        {
            TactilePlayerData.SetInt(_valueKey, _maxValue);
            TactilePlayerData.SetInt(_timeKey, now);
        }
    }
}
