/// <summary>
/// A value that grows by one point every interval seconds of server time while it is below its
/// maximum, such as energy (one point per 5 minutes up to 100). Saved under key + "Value" and
/// key + "Time" (the timestamp the next point counts from). Time is only counted while the server
/// time can be read; a value never saved starts full.
/// </summary>
public class TimeUpData
{
    private string _valueKey;
    private string _timeKey;
    private getCurrentTimeStamp _getTimeStamp;
    private isCanGetCurrentTimeStamp _canGetTime;
    private int _interval;
    private int _maxValue;

    public TimeUpData(string key, getCurrentTimeStamp getTimeStamp, isCanGetCurrentTimeStamp canGetTime)
    {
        _valueKey = key + "Value";
        _timeKey = key + "Time";
        _getTimeStamp = getTimeStamp;
        _canGetTime = canGetTime;
    }

    /// <summary>
    /// interval: seconds per point; maxValue: where regeneration stops.
    /// </summary>
    public void init(int interval, int maxValue)
    {
        _interval = interval;
        _maxValue = maxValue;
    }

    public int getValue()
    {
        refresh();
        return TactilePlayerData.GetInt(_valueKey, _maxValue);
    }

    public int getMaxValue()
    {
        return _maxValue;
    }

    /// <summary>
    /// Adds value; with isLimitMax the result is capped at the maximum, otherwise it may go past
    /// it (as the 30 energy of a team level-up does).
    /// </summary>
    public void addValue(int value, bool isLimitMax)
    {
        refresh();
        int now = TactilePlayerData.GetInt(_valueKey, _maxValue) + value;
        if (isLimitMax && now > _maxValue)
        {
            now = _maxValue;
        }
        TactilePlayerData.SetInt(_valueKey, now);
    }

    /// <summary>
    /// Takes value away, not below 0; leaving a full value starts the timer now.
    /// </summary>
    public void delValue(int value)
    {
        refresh();
        int old = TactilePlayerData.GetInt(_valueKey, _maxValue);
        if (old >= _maxValue)
        {
            TactilePlayerData.SetInt(_timeKey, _getTimeStamp());
        }
        int now = old - value;
        TactilePlayerData.SetInt(_valueKey, now < 0 ? 0 : now);
    }

    /// <summary>
    /// Adds the points earned since the saved time. While full, or if the clock went back, the
    /// saved time just follows the clock.
    /// </summary>
    private void refresh()
    {
        if (!_canGetTime())
            return;
        int now = _getTimeStamp();
        int value = TactilePlayerData.GetInt(_valueKey, _maxValue);
        int last = TactilePlayerData.GetInt(_timeKey, now);
        if (value >= _maxValue || now < last)
        {
            TactilePlayerData.SetInt(_timeKey, now);
            return;
        }
        int points = (now - last) / _interval;
        if (points > 0)
        {
            value += points;
            last += points * _interval;
            if (value >= _maxValue)
            {
                value = _maxValue;
                last = now;
            }
            TactilePlayerData.SetInt(_valueKey, value);
        }
        TactilePlayerData.SetInt(_timeKey, last);
    }
}
