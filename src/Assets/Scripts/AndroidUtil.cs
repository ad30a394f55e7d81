// Plain stand-in for the Android package manager (JNI): no app is installed here, and launching an app opens its
// store page (Application.OpenURL).
using UnityEngine;

public static class AndroidUtil
{
    public static bool IsAppInstalled(string _package)
    {
        return false;
    }

    public static void RunApp(string _package)
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + _package);
    }
}
