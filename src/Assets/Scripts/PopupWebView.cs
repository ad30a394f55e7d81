// Plain stand-in for the in-app web view plugin: the page is handed to the system browser (Application.OpenURL).
using UnityEngine;

public static class PopupWebView
{
    public static void FullWebView(string _url)
    {
        Application.OpenURL(_url);
    }
}
