// Plain stand-in for an AdMob interstitial ad: it loads nothing, so it is never ready and shows nothing.
using UnityEngine;

public class PAdMob_Interstitial
{
    static PAdMob_Interstitial m_ins;
    public static PAdMob_Interstitial ins { get { return m_ins ?? (m_ins = new PAdMob_Interstitial()); } }

    bool m_loaded;

    public void Load()
    {
        Debug.Log("[admob] interstitial load: no ad network here");
        m_loaded = false;
    }

    public bool IsReady()
    {
        return m_loaded;
    }

    public void Show()
    {
        Debug.Log("[admob] interstitial show: no ad");
    }
}
