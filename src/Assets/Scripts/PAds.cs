// Rewarded video ads: the callers' PAds is the project's PUnityAds (Unity Ads), made ready on first use.
public class PAds
{
    public static PUnityAds ins
    {
        get
        {
            PUnityAds.Ready();
            return PUnityAds.ins;
        }
    }
}
