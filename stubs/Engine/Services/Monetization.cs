// Stand-in for Unity Ads 3.x (UnityEngine.Monetization): a plain ad that "plays" and reports the outcome held
// in Monetization.showResult (watched, i.e. Finished, by default), at once or after Monetization.showSeconds.
using System;
using System.Collections.Generic;

namespace UnityEngine.Monetization
{
    public enum ShowResult { Finished, Skipped, Failed }

    public delegate void ShowAdFinishCallback(ShowResult finishState);

    public static class Monetization
    {
        /// <summary>The outcome every shown ad reports (tests may set it).</summary>
        public static ShowResult showResult = ShowResult.Finished;
        /// <summary>Unscaled seconds an ad "plays" before its callback runs on the frame loop; 0 calls it at once.</summary>
        public static float showSeconds = 0f;
        public static bool isInitialized;
        /// <summary>The placements shown, in order.</summary>
        public static readonly List<string> shown = new List<string>();

        public static void Initialize(string gameId, bool testMode)
        {
            Debug.Log("[ads] Monetization.Initialize " + gameId + (testMode ? " (test mode)" : ""));
            isInitialized = true;
        }
        public static bool IsReady(string placementId) { return isInitialized; }
        public static PlacementContent GetPlacementContent(string placementId)
        {
            return isInitialized ? new ShowAdPlacementContent(placementId) : null;
        }
    }

    public class PlacementContent
    {
        internal PlacementContent(string placementId) { this.placementId = placementId; }
        public string placementId { get; private set; }
        public bool ready { get { return Monetization.IsReady(placementId); } }
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        internal ShowAdPlacementContent(string placementId) : base(placementId) { }

        public void Show(ShowAdFinishCallback cb)
        {
            ShowResult r = Monetization.showResult;
            Monetization.shown.Add(placementId);
            Debug.Log("[ads] show " + placementId + " -> " + r);
            if (cb == null) return;
            if (Monetization.showSeconds <= 0f) cb(r);
            else Engine.s_timers.Add(new Engine.Timer { at = Time.realtimeSinceStartup + Monetization.showSeconds, realtime = true, action = () => cb(r) });
        }
    }
}
