/*
 * Provides a clock anchored to a time string from a server. SetTimeFromServer stores the parsed
 * time minus the seconds since startup, and Time adds the current realtimeSinceStartup back, so
 * the result keeps running. Until a server time is set, Time falls back to the local clock.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

public class PRealDate
{
    private static DateTime mServerTime;

    public static bool IsReady { get; private set; }
    public static DateTime Time
    {
        get
        {
            if (!IsReady) return DateTime.Now;
            return mServerTime.AddSeconds(UnityEngine.Time.realtimeSinceStartup);
        }
    }

    /// <summary>
    /// The year is written in full and the month and day are padded to two digits, giving eight
    /// characters for a four-digit year.
    /// </summary>
    public static string ToYYMMDD()
    {
        return Time.Year +
            Time.Month.ToString("00") +
            Time.Day.ToString("00");
    }
    private static void ReadyResult(bool result)
    {
        if (_onFinish != null)
            _onFinish(result);
    }


    static bool _isTrying { get; set; }
    static Action<bool> _onFinish;
    public static void DebugAddDay(int _day)
    {
        mServerTime = mServerTime.AddDays(_day);
    }

    public static void SetTimeFromServer(string strTime)
    {
        mServerTime = DateTime.Parse(strTime)
            .AddSeconds(-UnityEngine.Time.realtimeSinceStartup);
        IsReady = true;
    }
}
