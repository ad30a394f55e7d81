/*
 * Wraps Unity Monetization video ads behind one persistent object and reports each outcome as a
 * PResult. Ready creates the instance, keeps it across scene loads and initializes Monetization.
 * ShowAd reports failure at once if the placement is not ready or has no showable content;
 * otherwise it shows the ad. The completion handler only stores the result and sets WAITING. The
 * next Update, which runs only while the component is enabled during a wait, ends the wait and
 * invokes the stored callback.
 */
using System;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public class PUnityAds : MonoBehaviour
{
    public static PUnityAds ins { get; private set; }

    string gameId = "YOUR_UNITY_ADS_GAME_ID";
    string placementId = "video";

    private bool testMode = false; 

    public static void Ready()
    {
        if (ins == null)
        {
            var go = new GameObject("PUnityAds");
            ins = go.AddComponent<PUnityAds>();
            DontDestroyOnLoad(go);
            ins.Initlize();
        }
    }

    void Initlize()
    {
        // Disabling the component keeps Update from running until an ad is actually shown.
        WaitResult_End();
        Monetization.Initialize(gameId, testMode);
    }

    public void ShowAd(System.Action<PResult> _onFinish)
    {
        if (IsReady() == false)
        {
            var r = new PResult();
            r.SetFail(ResultType.UnityAds, Msg.ADS_NOT_READY);
            _onFinish.Invoke(r);
            return;
        }

        ShowAdPlacementContent ad = Monetization.GetPlacementContent(placementId) as ShowAdPlacementContent;

        if (ad != null)
        {
            // The callback is kept only for a shown ad; in the failure branches it is invoked
            // directly instead.
            mOnFinish = _onFinish;
            WaitResult_Start();
            ad.Show(AdFinished);
        }
        else
        {
            var r = new PResult();
            r.SetFail(ResultType.UnityAds, Msg.ADS_NOT_READY);
            _onFinish.Invoke(r);
        }
    }

    void WaitResult_Start()
    {
        enabled = true;
        mState = State.PLAY;

    }
    void WaitResult_End()
    {
        enabled = false;
        mState = State.NULL;
    }
    public bool IsReady()
    {
        return Monetization.IsReady(placementId);
    }

    void AdFinished(ShowResult result)
    {
        mResult = new PResult();
        if (result == ShowResult.Finished)
        {
            mResult.SetSuccess();
        }
        else if (result == ShowResult.Skipped)
        {
            mResult.SetFail(ResultType.UnityAds, Msg.ADS_SKIPPED);
        }
        else if (result == ShowResult.Failed)
        {
            mResult.SetFail(ResultType.UnityAds, Msg.Err_Unknown);
        }
        // Setting WAITING hands delivery to Update rather than calling the callback from inside
        // the ad's handler.
        mState = State.WAITING;
    }

    private State mState;
    private PResult mResult = null;
    private Action<PResult> mOnFinish;
    private void Update()
    {
        if (mState == State.WAITING)
        {
            // The wait is cleared before the callback runs, so a callback that shows another ad
            // starts a fresh wait instead of having it cancelled.
            WaitResult_End();
            mOnFinish.Invoke(mResult);
        }
    }
}
