/*
 * Blinks an AnimatedAlpha without end, from 0 to 1 and back in one-second linear halves on
 * unscaled time, with each tween's OnComplete starting the other. The state in mFsm makes Blink do
 * nothing while playing and StopFadeOut do nothing while stopping. OnDisable kills the loop and
 * resets the state so Blink can start again.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class SimpleAnim_TextBlink : MonoBehaviour
{
    Tweener mTwn;

    public AnimatedAlpha animAlpha;


    FSM mFsm = new FSM();


    internal void Blink()
    {
        if(mFsm.currentState == State.PLAY)
        {
            return;
        }

        mFsm.ChangeState(State.PLAY);

        PUtil.KillTween(ref mTwn);
        // Each Blink starts fully transparent.
        OnChangedAlpha(0);

        PlayAnimation();
    }

    void PlayAnimation()
    {
        mTwn = DOVirtual.Float(0, 1, 1, OnChangedAlpha)
            .SetUpdate(true)
            .OnComplete(PlayAnimation_02)
            .SetEase(Ease.Linear);
    }

    void PlayAnimation_02()
    {
        mTwn = DOVirtual.Float(1, 0, 1, OnChangedAlpha)
                .SetUpdate(true)
                .OnComplete(PlayAnimation)
                .SetEase(Ease.Linear);
    }

    void OnChangedAlpha(float _alpha)
    {
        animAlpha.alpha = _alpha;
    }

    void OnDisable()
    {
        StopTween();
        mFsm.ChangeState(State.NULL);
    }

    internal void StopTween()
    {
        PUtil.KillTween(ref mTwn);
    }

    Action mOnFinish;

    internal void StopFadeOut(Action _onFinish)
    {
        if (mFsm.currentState == State.STOP)
        {
            return;
        }
        mFsm.ChangeState(State.STOP);

        mOnFinish = _onFinish;


        StopTween();

        // Fades from the current alpha, wherever the loop had reached, to 0 over 0.3 s. A Blink
        // during this fade kills it, and _onFinish is then not called.
        mTwn = DOVirtual.Float(animAlpha.alpha, 0, 0.3f, OnChangedAlpha)
            .SetUpdate(true)
            .OnComplete(StopFadeOut_Finish)
            .SetEase(Ease.Linear);
    }

    void StopFadeOut_Finish()
    {
        if (mOnFinish != null)
        {
            mOnFinish();
        }
    }
}
