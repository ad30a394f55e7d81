/*
 * Fades an AnimatedAlpha from startAlpha to endAlpha over easeTime once totalDelay has passed, on
 * unscaled time. If startWithActive is set, it activates an inactive target first.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UAnimAlpha : UAnimBase
{
    public float startAlpha;
    public float endAlpha = 1;

    public AnimatedAlpha target;
    public Ease ease = Ease.Linear;

    public bool startWithActive = true;

    Tween mTwn;

    public override void Play()
    {
        KillTwn();

        if (totalDelay > 0)
        {
            // Kept in mTwn, so Stop cancels a pending delay.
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

        // Applied only after the delay, so during the wait the target keeps whatever alpha it had.
        OnChangedAlpha(startAlpha);

        mTwn = DOVirtual.Float(startAlpha, endAlpha, easeTime, OnChangedAlpha).SetUpdate(true).SetEase(ease);
    }

    void OnChangedAlpha(float v)
    {
        target.alpha = v;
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
