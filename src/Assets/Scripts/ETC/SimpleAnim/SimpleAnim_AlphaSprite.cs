/*
 * Fades a SpriteRenderer's color alpha from startAlpha to endAlpha over easeTime, on scaled time
 * and with no delay. Reset fills animAlpha from the same GameObject in the editor.
 */
using DG.Tweening;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(SpriteRenderer))]
public class SimpleAnim_AlphaSprite : SimpleAnim
{
    public float startAlpha;
    public float endAlpha = 1;

    public SpriteRenderer animAlpha;
    public Ease ease = Ease.OutQuad;

    /// <summary>
    /// Set by Play and cleared only by OnComplete or Stop, so a Play call during a running fade is
    /// ignored.
    /// </summary>
    bool mIsPlaying = false;
    bool mFirst = true;

    Tweener mTwn;


    void Reset()
    {
        if (animAlpha == null)
        {
            animAlpha = GetComponent<SpriteRenderer>();
        }
    }

    void OnEnable()
    {
        if (startWithActive)
        {
            Play();
        }
    }

    public override void Play()
    {
        if(mIsPlaying == true)
        {
            return;
        }

        mIsPlaying = true;

        // Activating triggers OnEnable, whose Play returns early because mIsPlaying is already
        // true.
        if (gameObject.activeSelf == false)
        {
            gameObject.SetActive(true);
        }

        KillTwn();

        // Only the first Play snaps alpha to startAlpha. Later plays reach it through the tween's
        // first updates, which begin at startAlpha.
        if(mFirst == true)
        {
            mFirst = false;
            OnChangedAlpha(startAlpha);
        }

        mTwn = DOVirtual.Float(startAlpha, endAlpha, easeTime, OnChangedAlpha).SetEase(ease).OnComplete(OnComplete);
    }

    void OnComplete()
    {
        mIsPlaying = false;

        if (endWithInActive == true)
        {
            gameObject.SetActive(false);
        }
    }

    void OnChangedAlpha(float v)
    {
        animAlpha.color = PUtil.ChangeAlpha(animAlpha.color, v);
    }

    public override void Stop()
    {
        KillTwn();

        mIsPlaying = false;
    }


    void KillTwn()
    {
        PUtil.KillTween(ref mTwn);
    }
}
