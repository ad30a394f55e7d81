/*
 * Moves target in local space from startPos to endPos over easeTime after totalDelay, on unscaled
 * time, with OutExpo easing by default.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UAnimMove : UAnimBase
{
    public Vector3 startPos;
    public Vector3 endPos;
    public Transform target;

    public Ease ease = Ease.OutExpo;
    public bool startWithActive = true;

    Tween mTwn;

    public override void Play()
    {
        KillTwn();

        if (totalDelay > 0)
        {
            mTwn = DOVirtual.DelayedCall(totalDelay, PlayAnimation).SetUpdate(true);
        }
        else
        {
            PlayAnimation();
        }
    }

    void PlayAnimation()
    {
        if (startWithActive == true && target.gameObject.activeSelf == false)
        {
            target.gameObject.SetActive(true);
        }

        // Snapped after the delay, so the target stays where it was while waiting.
        target.localPosition = startPos;

        // SetRelative(false) keeps endPos an absolute position.
        mTwn = target.DOLocalMove(endPos, easeTime).SetUpdate(true).SetRelative(false).SetEase(ease);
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
