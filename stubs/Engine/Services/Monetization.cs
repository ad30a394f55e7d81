// Stand-in for Unity Ads 3.x (UnityEngine.Monetization): a plain ad that "plays" and reports the outcome held
// in Monetization.showResult (watched, i.e. Finished, by default), at once.
namespace UnityEngine.Monetization
{
    public enum ShowResult { Finished, Skipped, Failed }

    public delegate void ShowAdFinishCallback(ShowResult finishState);

    public static class Monetization
    {
        /// <summary>The outcome every shown ad reports (tests may set it).</summary>
        public static ShowResult showResult = ShowResult.Finished;
        public static bool isInitialized;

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
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        internal ShowAdPlacementContent(string placementId) : base(placementId) { }

        public void Show(ShowAdFinishCallback cb)
        {
            ShowResult r = Monetization.showResult;
            Debug.Log("[ads] show " + placementId + " -> " + r);
            if (cb != null) cb(r);
        }
    }
}
