/*
 * Fades an AnimatedAlpha from startAlpha to endAlpha over easeTime, after an optional delay, on
 * unscaled time. It starts on enable when startWithActive is set and can switch its own GameObject
 * off at the end.
 */
using DG.Tweening;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class SimpleAnim_Alpha : SimpleAnim
{
    public float startAlpha;
    public float endAlpha = 1;

    public AnimatedAlpha animAlpha;
    public Ease ease = Ease.OutQuad;

    Tween mTwn;

    void OnEnable()
    {
        if (startWithActive)
        {
            Play();
        }
    }

    public override void Play()
    {
        KillTwn();

        // Set before the delay, so the target shows startAlpha while it waits.
        OnChangedAlpha(startAlpha);

        if (delay > 0)
        {
            // Stored in mTwn, so Stop also cancels a pending delay.
            mTwn = DOVirtual.DelayedCall(delay, PlayAnimation).SetUpdate(true);
        }
        else
        {
            PlayAnimation();
        }
    }

    void PlayAnimation()
    {
        if (animAlpha.gameObject.activeSelf == false)
        {
            animAlpha.gameObject.SetActive(true);
        }

        mTwn = DOVirtual.Float(startAlpha, endAlpha, easeTime, OnChangedAlpha).SetUpdate(true).SetEase(ease).OnComplete(OnComplete);
    }

    /// <summary>
    /// Deactivates this component's GameObject, not animAlpha's.
    /// </summary>
    void OnComplete()
    {
        if (endWithInActive == true)
        {
            gameObject.SetActive(false);
        }
    }

    void OnChangedAlpha(float v)
    {
        animAlpha.alpha = v;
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
