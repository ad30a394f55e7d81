/*
 * Sends Unity Analytics custom events for stage-mode and user-mode starts, ends and cancels, plus
 * one app-start event. Each stage event carries a single entry whose key is "chapter_" plus the
 * chapter number. Its value is "stage_" plus the stage number, with an optional result suffix.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class GameAnalytics
{
    internal static void UserModePlay(Chart_UserMap_Data _data)
    {
        var data = new Dictionary<string, object>();
        // For chapter 2, stage 5 this sends the entry "chapter_2" with the value "stage_5".
        data.Add("chapter_" + _data.chapter, "stage_" + _data.stage);
        Analytics.CustomEvent("UserMod_Start", data);
    }

    /// <summary>
    /// Static, so it persists across scene reloads for the life of the process.
    /// </summary>
    public static bool m_appStarted = false;

    public static void UserModeEnd(bool _isClear, int _chapter, int _stage)
    {
        var data = new Dictionary<string, object>();
        // A clear in chapter 2, stage 5 is sent as "chapter_2" with "stage_5_clear", and a failure
        // as "stage_5_fail".
        if (_isClear)
            data.Add("chapter_" + _chapter, "stage_" + _stage + "_clear");
        else
            data.Add("chapter_" + _chapter, "stage_" + _stage + "_fail");
        Analytics.CustomEvent("UserMod_End", data);
    }

    public static void UserModeCancel(int _chapter, int _stage)
    {
        var data = new Dictionary<string, object>();
        // Cancels share the "UserMod_End" event name with clears and failures and are told apart
        // by the "_cancel" suffix.
        data.Add("chapter_" + _chapter, "stage_" + _stage + "_cancel");
        Analytics.CustomEvent("UserMod_End", data);
    }

    public static void StageModeCancel(int _chapter, int _stage)
    {
        var data = new Dictionary<string, object>();
        data.Add("chapter_" + _chapter, "stage_" + _stage + "_cancel");
        Analytics.CustomEvent("StageMod_End", data);
    }

    public static void GameAppStart()
    {
        // TitleScene calls this on every Start, and the flag sends "App Start" only once per
        // process.
        if (m_appStarted)
            return;
        m_appStarted = true;
        Analytics.CustomEvent("App Start");
    }

    internal static void StageModePlay(int _chapter, int _stage)
    {
        var data = new Dictionary<string, object>();
        data.Add("chapter_" + _chapter, "stage_" + _stage);
        Analytics.CustomEvent("StageMod_Start", data);
    }

    public static void StageModeEnd(bool _isClear, int _chapter, int _stage)
    {
        var data = new Dictionary<string, object>();
        if (_isClear)
            data.Add("chapter_" + _chapter, "stage_" + _stage + "_clear");
        else
            data.Add("chapter_" + _chapter, "stage_" + _stage + "_fail");
        Analytics.CustomEvent("StageMod_End", data);
    }
}
