/*
 * Rotates target about its local Z axis from startRotation to endRotation degrees over easeTime
 * after totalDelay, on unscaled time.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UAnimRotation : UAnimBase
{
    public float startRotation;
    public float endRotation;
    public Transform target;

    public Ease ease = Ease.OutQuad;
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

        // The start angle is set after the delay, so the object keeps its rotation while waiting.
        target.localRotation = Quaternion.Euler(0, 0, startRotation);

        // The angle is tweened as a float and the rotation is rebuilt on each update, so it passes
        // through every angle in between; 0 to 360 gives one full turn.
        mTwn = DOVirtual.Float(startRotation, endRotation, easeTime, OnChangedRotation).SetUpdate(true).SetEase(ease);
    }

    void OnChangedRotation(float v)
    {
        target.localRotation = Quaternion.Euler(0, 0, v);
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
