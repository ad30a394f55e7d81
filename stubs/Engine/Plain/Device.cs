// Stand-in for Unity's Screen, Application and SystemInfo. plain: holds the values set on it, does nothing else
// (Application.OpenURL and Quit record what they were asked and print it).
using System;

namespace UnityEngine
{
    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    // Unity's order for the first values; the rest only need to be distinct.
    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
        Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
        Greek = 16, Hebrew = 17, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23,
        Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29, Russian = 30,
        SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36, Turkish = 37,
        Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42,
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage = SystemLanguage.Korean;
        /// <summary>The last URL OpenURL was asked to open (null if none).</summary>
        public static string lastOpenedURL;
        /// <summary>Set by Quit(); the start ends its loop when it sees it.</summary>
        public static bool quitRequested;

        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Console.WriteLine("[Application.OpenURL] " + url);
        }

        public static void Quit()
        {
            quitRequested = true;
            Console.WriteLine("[Application.Quit]");
        }
    }

    public enum BatteryStatus { Unknown, Charging, Discharging, NotCharging, Full }

    public static class SystemInfo
    {
        /// <summary>0..1, or -1 when unknown.</summary>
        public static float batteryLevel = 1f;
        public static BatteryStatus batteryStatus = BatteryStatus.Discharging;
    }
}
