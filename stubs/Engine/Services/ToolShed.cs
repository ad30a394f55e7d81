// Stand-in for ToolShed's Android vibration wrapper (ToolShed.Android.OS) and Unity's AndroidJavaObject:
// vibrates nothing, prints each vibration asked for.
using System;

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
        public static void Vibrate(long milliseconds, int repeat)
        {
            UnityEngine.Debug.Log("[vibrate] " + milliseconds + " ms");
        }
    }
}
