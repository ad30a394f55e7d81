// Stand-in for ToolShed's Android vibration wrapper (ToolShed.Android.OS) and Unity's AndroidJavaObject:
// vibrates nothing, keeps each vibration asked for in Vibrator.calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A Java object handle; holds nothing here.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public void Dispose() { }
    }
}

namespace ToolShed.Android.OS
{
    public class VibrationEffect
    {
        public long milliseconds { get; private set; }
        public int amplitude { get; private set; }

        public static VibrationEffect CreateOneShot(long milliseconds, int amplitude)
        {
            return new VibrationEffect { milliseconds = milliseconds, amplitude = amplitude };
        }
        public static UnityEngine.AndroidJavaObject CreateNativeObject(VibrationEffect effect) { return new UnityEngine.AndroidJavaObject(); }
    }

    public static class Vibrator
    {
        /// <summary>Each Vibrate call: milliseconds and repeat.</summary>
        public static readonly List<KeyValuePair<long, int>> calls = new List<KeyValuePair<long, int>>();
        public static void Vibrate(long milliseconds, int repeat)
        {
            calls.Add(new KeyValuePair<long, int>(milliseconds, repeat));
            UnityEngine.Debug.Log("[vibrate] " + milliseconds + " ms");
        }
    }
}
