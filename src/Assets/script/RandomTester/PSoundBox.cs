/*
 * Wraps an AudioSource added at runtime to a single sound object, taking its starting volume and
 * mute from the PSoundManager singleton. Initlize must run before SetClip, Play or SetLoop, since
 * it creates the source. FadeOutAndDestroy tweens the volume to zero over half a second and then
 * destroys the whole GameObject.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class PSoundBox : MonoBehaviour
{
    public AudioClip clip;
    AudioSource mAudioSource;
    Tweener mTwn;
    bool mIsDestroyAfterFadeOut;

    internal void SetClip(AudioClip clip)
    {
        this.clip = clip;
        mAudioSource.clip = clip;
    }

    public void Play()
    {
        mAudioSource.Play();
    }

    internal void Initlize()
    {
        mAudioSource = gameObject.AddComponent<AudioSource>();
        mAudioSource.volume = PSoundManager.ins.volumeEffect;
        mAudioSource.mute = PSoundManager.ins.muteEffect;
    }

    internal void FadeOutAndDestroy()
    {
        PUtil.KillTween(ref mTwn);

        mIsDestroyAfterFadeOut = true;
        mTwn = DOVirtual.Float(mAudioSource.volume, 0,
            .5f,
            OnChangedVolue)
            .OnComplete(FadeOutEnd);

    }

    private void OnChangedVolue(float value)
    {
        // Math.Min keeps the volume from rising again if something lowered it further during the
        // fade.
        mAudioSource.volume = System.Math.Min(mAudioSource.volume, value);
    }

    private void FadeOutEnd()
    {
        if (mIsDestroyAfterFadeOut)
            Destroy(gameObject);
    }

    internal void SetLoop()
    {
        mAudioSource.loop = true;
    }
}
