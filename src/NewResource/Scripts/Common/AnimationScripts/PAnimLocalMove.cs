/*
 * Moves the target to endPos in local space, as an absolute destination rather than an offset. The
 * move takes easeTime with the chosen ease, starts after an optional delay, and ignores time
 * scale. Disabling the component or calling Stop kills whichever stage is running.
 */
using UnityEngine;
using DG.Tweening;
public class PAnimLocalMove : PAnim {

    public float delay = 0.0f;
    public Vector3 endPos;
    public Transform target;
    public float easeTime = 0.5f;
    public Ease ease = Ease.OutExpo;

    Tween mTwn = null;
    public override float totalTime
    {
        get
        {
            // For example, a delay of 0.2 with an easeTime of 0.5 gives 0.7 seconds until the
            // target arrives.
            return delay + easeTime;
        }
    }

    public override void Play()
    {
        KillTwn();
        if(delay > 0)
        {
            mTwn = DOVirtual.DelayedCall(delay,PlayAnimation,true).SetUpdate(true);
        }
        else
        {
            PlayAnimation();
        }
    }

    public override void FillTargetByCommonTarget()
    {
        PAnim_CommonTarget commonTarget = GetComponent<PAnim_CommonTarget>();
        if(commonTarget != null)
        {
            target = commonTarget.target.transform;
        }
    }

    public override void FillDelayByCommonTarget()
    {
        PAnim_CommonTarget commonTarget = GetComponent<PAnim_CommonTarget>();
        if (commonTarget != null)
        {
            delay = commonTarget.delay;
        }
    }

    void PlayAnimation()
    {
        if(easeTime > 0)
        {
            // mTwn first holds the delayed call and is then replaced by the move tween, so Stop
            // always kills the stage that is live.
            mTwn = target.DOLocalMove(endPos, easeTime, false).SetRelative(false).SetUpdate(true).SetEase(ease);
        }
        else
        {
            // An easeTime of 0 or less snaps the target straight to endPos without tweening.
            target.localPosition = endPos;
        }
    }

    private void OnDisable()
    {
        Stop();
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
