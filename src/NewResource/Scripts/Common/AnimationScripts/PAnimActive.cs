/*
 * Sets the target GameObject active or inactive, either at once or after delay seconds. The delay
 * uses a DOTween delayed call that ignores time scale. Disabling the component kills a pending
 * call, so the switch never fires.
 */
using UnityEngine;
using DG.Tweening;
public class PAnimActive : PAnim {

    public float delay = 0.0f;
    public bool isActive = false;
    public GameObject target;

    /// <summary>
    /// Holds the pending delayed call. Play kills it first, so playing again restarts the wait
    /// instead of stacking a second switch.
    /// </summary>
    Tween mTwn = null;
    public override float totalTime
    {
        get
        {
            // The switch itself is instant, so only the delay counts toward the total time.
            return delay ;
        }
    }

    void OnDisable()
    {
        Stop();
    }
    public override void Play()
    {
        KillTwn();
        if (delay > 0)
        {
            mTwn = DOVirtual.DelayedCall(delay, OnAction,true).SetUpdate(true);
        }
        else
        {
            OnAction();
        }
    }

    public override void FillTargetByCommonTarget()
    {
        PAnim_CommonTarget commonTarget = GetComponent<PAnim_CommonTarget>();
        if(commonTarget != null)
        {
            target = commonTarget.target;
        }
    }

    public override void FillDelayByCommonTarget()
    {
        PAnim_CommonTarget commonTarget = GetComponent<PAnim_CommonTarget>();
        if(commonTarget != null)
        {
            delay = commonTarget.delay;
        }
    }

    void OnAction()
    {
        target.SetActive(isActive);
    }
    
    public override void Stop()
    {
        KillTwn();
    }

    void KillTwn()
    {
        PUtil.KillTween(ref mTwn);
    }

    
}
