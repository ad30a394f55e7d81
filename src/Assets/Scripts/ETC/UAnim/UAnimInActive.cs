/*
 * Deactivates target once totalDelay has passed, on unscaled time, or at once inside Play when the
 * delay is zero. Stop cancels a pending deactivation.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UAnimInActive : UAnimBase
{
    public GameObject target;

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
        target.SetActive(false);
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
