/*
 * Moves the target back and forth between startPos and endPos in local space without end, ignoring
 * time scale. Each leg snaps to its own start point and tweens to the other end, and its
 * OnComplete starts the opposite leg. With timeStart 0.5 and timeEnd 0.5, one round trip takes 1
 * second. The loop runs until Stop or OnDisable kills the current tween.
 */
using UnityEngine;
using DG.Tweening;

public class PAnim_LocalMove_Looping : PAnim {
    public float delay = 0.0f;
    public Vector3 startPos;
    public Vector3 endPos;
    public Transform target;
    public float timeStart=0.5f;
    public float timeEnd=0.5f;
    public Ease easeStart = Ease.OutQuad;
    public Ease easeEnd = Ease.OutQuad;
	
    Tween mTwn = null;
    public override float totalTime
    {
        get
        {
            // Reports 0 because the loop never finishes on its own.
            return 0;
        }
    }

    public override void Play()
    {
        KillTwn();
        if(delay > 0)
        {
            mTwn = DOVirtual.DelayedCall(delay, PlayAnimation,true).SetUpdate(true);
        }
        else
        {
            PlayAnimation();
        }
    }

    public override void FillTargetByCommonTarget()
    {
        PAnim_CommonTarget commonTarget = GetComponent<PAnim_CommonTarget>();
        if (commonTarget != null)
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
        // Snapping to startPos makes every cycle begin from a known point, even when Play is
        // called while the target is elsewhere.
        target.localPosition = startPos;
        mTwn = target.DOLocalMove(endPos, timeStart, false).SetRelative(false).SetUpdate(true).SetEase(easeStart)
        .OnComplete(PlayAnimation2);
    }

    void PlayAnimation2()
    {
        target.localPosition = endPos;
        // mTwn is reassigned on every leg, so killing it in Stop ends the live tween and with it
        // the OnComplete chain that would start the next leg.
        mTwn = target.DOLocalMove(startPos, timeEnd, false).SetRelative(false).SetUpdate(true).SetEase(easeEnd)
        .OnComplete(PlayAnimation);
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
