/*
 * Combines slow-down requests from many owners into Unity's global time scale. Each owner gets its
 * own PGameSpeedAdjuster, and UpdateGameSpeed sets Time.timeScale to the smallest gameSpeed among
 * them, capped at 1. Ready creates the single instance under the ETC object. Removing an owner
 * recomputes the scale, and destroying the instance resets it to 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class PGameSpeed : MonoBehaviour
{
    public static PGameSpeed ins { get; private set; }
    public static void Ready()
    {
        if (ins != null)
            return;

        var go = new GameObject("PGameSpeed");
        go.transform.SetParent(PETC.ins.transform);
        ins = go.AddComponent<PGameSpeed>();
    }

    private void OnDestroy()
    {
        if (ins == this) {
            ins = null;
            Time.timeScale = 1;
        }
    }

    Dictionary<MonoBehaviour, PGameSpeedAdjuster> mGameSpeedAdjuster = new Dictionary<MonoBehaviour, PGameSpeedAdjuster>();
    List<PGameSpeedAdjuster> mGameSpeedAdjusterList = new List<PGameSpeedAdjuster>();

    public PGameSpeedAdjuster GetTimeScaler(MonoBehaviour onwer)
    {
        // Repeated calls for the same owner return the same adjuster; the list mirrors the
        // dictionary values so they can be walked by index.
        if (mGameSpeedAdjuster.ContainsKey(onwer) == false)
        {
            mGameSpeedAdjuster.Add(onwer, new PGameSpeedAdjuster());
            mGameSpeedAdjusterList.Add(mGameSpeedAdjuster[onwer]);
        }
        return mGameSpeedAdjuster[onwer];
    }

    public void UpdateGameSpeed()
    {
        // Starting at 1 means no adjuster can raise the scale: adjusters at 0.5 and 2 give 0.5,
        // and no adjusters give 1.
        float min = 1;
        for(int i = 0; i < mGameSpeedAdjusterList.Count; i++)
        {
            if (mGameSpeedAdjusterList[i].gameSpeed < min)
            {
                min = mGameSpeedAdjusterList[i].gameSpeed;
            }
        }
        Time.timeScale = min;
    }

    public void RemoveTimeAdjuster(MonoBehaviour onwer)
    {
        if (mGameSpeedAdjuster.ContainsKey(onwer))
        {
            mGameSpeedAdjusterList.Remove(mGameSpeedAdjuster[onwer]);
            mGameSpeedAdjuster.Remove(onwer);
            UpdateGameSpeed();
        }
    }
}
