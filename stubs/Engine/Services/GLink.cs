// Stand-in for the Naver Cafe SDK's GLink: prints each call and keeps it in GLink.calls; opens nothing.
using System.Collections.Generic;
using UnityEngine;

public class GLink
{
    static GLink s_instance;
    /// <summary>Each call, e.g. "setWidgetStartPosition(False, 60)", "executeHome()", "executeMenu(587)".</summary>
    public static readonly List<string> calls = new List<string>();

    public static GLink sharedInstance() { return s_instance ?? (s_instance = new GLink()); }

    static void Record(string call) { calls.Add(call); Debug.Log("[GLink] " + call); }
    public void setWidgetStartPosition(bool isLeft, int heightPercentage) { Record("setWidgetStartPosition(" + isLeft + ", " + heightPercentage + ")"); }
    public void executeHome() { Record("executeHome()"); }
    public void executeMenu(int menuId) { Record("executeMenu(" + menuId + ")"); }
}
