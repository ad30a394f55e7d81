/*
 * When enabled, sets every target GameObject active or inactive according to gameObjectEnable.
 * This happens at once, or after delay seconds of unscaled time; GetLength reports that delay, and
 * disabling the component kills a pending delayed call.
 */
using UnityEngine;
using DG.Tweening;

public class XAnimActive : XAnimBase
{
    public float delay = 0f;
    public GameObject[] targets;
    public bool gameObjectEnable = true;

    DG.Tweening.Tween mTwn;

    public override float GetLength()
    {
        return delay;
    }

    void OnEnable()
    {
        Play();
    }


    void OnDisable()
    {
        Stop();
    }

    public void Play()
    {
        // Killing first makes a re-enable restart the delay instead of stacking a second call.
        KillTwn();
        // A delay of zero or below applies the change immediately.
        if (delay > 0)
        {
            // The delay ignores timeScale, so targets still change while the game is paused.
            mTwn = DOVirtual.DelayedCall(delay, PlayAnimation, true).SetUpdate(true);
        }
        else
        {
            PlayAnimation();
        }
    }
    void PlayAnimation()
    {
        for (int i = 0; i < targets.Length; i++)
        {
            targets[i].SetActive(gameObjectEnable);
        }
    }

    public void Stop()
    {
        KillTwn();
    }


    void KillTwn()
    {
        PUtil.KillTween(ref mTwn);
    }
}
