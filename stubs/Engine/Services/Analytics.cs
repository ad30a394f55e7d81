// Stand-in for Unity Analytics (UnityEngine.Analytics): prints each custom event and keeps it in Analytics.events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public static class Analytics
    {
        /// <summary>Each event sent: its name and its data (null when none).</summary>
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> events = new List<KeyValuePair<string, IDictionary<string, object>>>();

        public static AnalyticsResult CustomEvent(string customEventName) { return CustomEvent(customEventName, null); }
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
            Debug.Log("[analytics] " + customEventName + (eventData == null ? "" : " {" + string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value)) + "}"));
            return AnalyticsResult.Ok;
        }
    }
}
