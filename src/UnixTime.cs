using System;
using System.Collections;

/// <summary>
/// Unix time helpers: seconds since 1970-01-01 UTC to and from the local DateTime the game works
/// with, and the fetch of the server's clock.
/// </summary>
public static class UnixTime
{
    /// <summary>
    /// A local (or unspecified) DateTime to Unix seconds; a UTC DateTime is taken as UTC.
    /// </summary>
    public static int ConvertDateTimeInt(DateTime time)
    {
        return (int)new DateTimeOffset(time).ToUnixTimeSeconds();
    }

    /// <summary>
    /// Unix seconds to the local DateTime.
    /// </summary>
    public static DateTime ConvertIntDateTime(int time)
    {
        return DateTimeOffset.FromUnixTimeSeconds(time).LocalDateTime;
    }

    /// <summary>
    /// This device's clock in Unix seconds.
    /// </summary>
    public static int getNowTimeInt()
    {
        return ConvertDateTimeInt(DateTime.Now);
    }

    /// <summary>
    /// Countdown text, e.g. 3725 seconds gives "01:02:05"; hours are not wrapped at 24.
    /// </summary>
    public static string getTimeStr(int seconds)
    {
        if (seconds < 0) seconds = 0;
        return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
    }

    /// <summary>
    /// Coroutine: asks the Bmob time server for its timestamp and waits for the answer, then calls
    /// back with SUCCESS and the server time, or with FAIL and the device time when the server
    /// answered with an error.
    /// </summary>
    public static IEnumerator GetServerTime(Action<ServerTimeStatus, DateTime> callBack)
    {
        bool isAnswered = false;
        ServerTimeStatus status = ServerTimeStatus.FAIL;
        DateTime serverTime = DateTime.Now;

        ServerManager.bmobUnity.Timestamp((response, exception) =>
        {
            if (exception == null && response != null)
            {
                status = ServerTimeStatus.SUCCESS;
                serverTime = ConvertIntDateTime(response.timestamp.Get());
            }
            isAnswered = true;
        });

        // The answer may come back at once or on a later frame.
        while (!isAnswered)
        {
            yield return null;
        }

        callBack(status, serverTime);
    }
}
