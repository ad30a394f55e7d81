/*
 * Runs the game's audio as a persistent singleton that Ready builds on demand, with three
 * AudioSources on one object: looping background music, general effects and UI sounds. Volume and
 * mute settings are loaded from PlayerPrefs at creation and written back whenever a setter runs,
 * and listeners hear about changes through onChangedMute and onChangedEffectVolume. Music changes
 * go through DOTween volume fades on unscaled time. One tween field holds whichever fade is
 * running, so each new fade cancels the last. Clips played through PlayEffect_Mix are deduplicated
 * within a short window that Update clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class PSoundManager : MonoBehaviour
{
    AudioSource mAudioBgm;
    AudioSource mAudioEffect;
    AudioSource mAudioUi;

    List<PSoundBox> mSoundBoxAll = new List<PSoundBox>();
    bool mMuteBgm;
    bool mMuteEffect;
    float mVolumeEffect = 1;
    float mVolumeBgm = 1;
    Tweener mBgmFadeInOut;
    const float FADE_TIME = 1.0f;
    AudioClip mClipNextBgm;

    public Action onChangedMute;
    public Action onChangedEffectVolume;

    /// <summary>
    /// Clips played by PlayEffect_Mix since the last clear; a listed clip is not played again until
    /// Update empties the list.
    /// </summary>
    List<AudioClip> mClipBuffer = new List<AudioClip>();
    /// <summary>
    /// Countdown in unscaled seconds to the next clear. It starts at zero, so the first clear comes
    /// on the first Update after a clip is buffered. Later windows count down from MIXER_INTERVAL,
    /// and only while something is buffered.
    /// </summary>
    float mRemainToClear;
    const float MIXER_INTERVAL = 0.2f;
    bool mSomethingInBuffer;
    /// <summary>
    /// PlayerPrefs keys for the saved settings; changing them loses values stored under the old
    /// keys.
    /// </summary>
    const string KEY_MUTE_BGM = "dlieeoai2o2909daBgm";
    const string KEY_MUTE_EFFECT = "do30i39dk29d2Effect";
    const string KEY_VOLUME_BGM = "dl2ai2o2909daBgm";
    const string KEY_VOLUME_EFFECT = "dozdk29d2Effect";

    public static PSoundManager ins { get; private set; }

    /// <summary>
    /// Creates the manager on the first call and keeps it across scene loads; later calls return
    /// the same instance.
    /// </summary>
    public static PSoundManager Ready()
    {
        if (ins == null)
        {
            GameObject go = new GameObject(typeof(PSoundManager).Name);
            DontDestroyOnLoad(go);
            ins = go.AddComponent<PSoundManager>();
            ins.InitAudioSource();
        }
        return ins;
    }

    /// <summary>
    /// Clears the static reference only for the registered instance, so the next Ready builds a
    /// fresh manager.
    /// </summary>
    void OnDestroy()
    {
        if (ins == this)
            ins = null;
    }

    void InitAudioSource()
    {
        // 배경 음악 재생용.
        mAudioBgm = gameObject.AddComponent<AudioSource>();
        mAudioBgm.playOnAwake = false;
        mAudioBgm.loop = true;

        // 캐릭터 사운드 등.. 일반적인 사운드 재생용
        mAudioEffect = gameObject.AddComponent<AudioSource>();
        mAudioEffect.playOnAwake = false;

        // UI 관련 사운드
        mAudioUi = gameObject.AddComponent<AudioSource>();
        mAudioUi.playOnAwake = false;

        // These go through the property setters, which push the values onto the sources created
        // above and save them, so the sources must exist first.
        volumeBgm = GetVolumeBGMFromLocal();
        volumeEffect = GetVolumeEffectFromLocal();
        muteBgm = GetMuteBgmFromLocal();
        muteEffect = GetMuteEffectFromLocal();
    }

    /// <summary>
    /// 효과음 과 배경음을 음소거 하거나 해제합니다.
    /// </summary>
    public bool Mute
    {
        set
        {
            muteBgm = value;
            muteEffect = value;
        }
    }

    public bool muteBgm
    {
        get { return mMuteBgm; }
        set
        {
            // An unchanged value returns early, so a repeat neither saves nor raises
            // onChangedMute.
            if (mMuteBgm == value) return;
            mMuteBgm = value;

            mAudioBgm.mute = mMuteBgm;
            SaveMuteBgmToLocal();
            PUtil.Toss(onChangedMute);
        }
    }

    public bool muteEffect
    {
        get { return mMuteEffect; }
        set
        {
            if (mMuteEffect == value) return;

            mMuteEffect = value;
            mAudioEffect.mute = mMuteEffect;
            // The effect mute covers both the effect source and the UI source.
            mAudioUi.mute = mMuteEffect;
            SaveMuteEffectToLocal();
            PUtil.Toss(onChangedMute);
        }
    }

    internal void SetBgmNull()
    {
        mAudioBgm.Stop();
        mAudioBgm.clip = null;
    }

    /// <summary>
    /// Each call makes a new GameObject with an initialized AudioSource and records it in
    /// mSoundBoxAll.
    /// </summary>
    internal PSoundBox GetSoundBox()
    {
        var ss = new GameObject("PSoundBox").AddComponent<PSoundBox>();
        ss.Initlize();
        mSoundBoxAll.Add(ss);

        return ss;
    }

    public AudioClip clipCurrentBgm {
        get
        {
            return mAudioBgm.clip;
        }
    }

    public bool isPlayingBgm
    {
        get {
            return mAudioBgm.isPlaying;
        }
    }

    /// <summary>
    /// Clearing the pending clip and killing the fade stops a running fade-out from starting the
    /// next track after this stop.
    /// </summary>
    public void StopBGM()
    {
        mAudioBgm.clip = null;
        StopFadeInOutProcess();
        mAudioBgm.Stop();
    }

    void StopFadeInOutProcess()
    {
        mClipNextBgm = null;
        StopFadeInOutTween();
    }

    void StopFadeInOutTween()
    {
        PUtil.KillTween(ref mBgmFadeInOut);
    }

    /// <summary>
    /// A request for the clip already assigned is ignored. With a clip assigned, it fades from
    /// volumeBgm to zero in 0.5 s and then switches; with none, it switches at once. A later call
    /// replaces mClipNextBgm and restarts the fade-out from full volumeBgm.
    /// </summary>
    public void PlayBgmFade(AudioClip _clip)
    {
        if (clipCurrentBgm != null && clipCurrentBgm == _clip)
            return;

        mClipNextBgm = _clip;
        StopFadeInOutTween();

        if (mAudioBgm.clip != null)
        {
            mBgmFadeInOut = DOVirtual.Float(volumeBgm, 0, 0.5f, OnChangedBgmVolume)
                .SetUpdate(true)
                .SetEase(Ease.Linear).OnComplete(PlayBgmFade_01);
        }
        else
        {
            PlayBgmFade_01();
        }
    }

    /// <summary>
    /// Starts the pending clip and fades it from zero up to volumeBgm over 0.5 s.
    /// </summary>
    void PlayBgmFade_01()
    {
        ChangeBgmToNextBgm();

        mBgmFadeInOut =
            DOVirtual.Float(0, volumeBgm, 0.5f, OnChangedBgmVolume)
            .SetUpdate(true)
            .SetEase(Ease.Linear);
    }

    /// <summary>
    /// A null clip only stops the running fade, leaving the current track at whatever volume it had
    /// reached.
    /// </summary>
    public void BGM_FadeIn(AudioClip _clip)
    {
        StopFadeInOutTween();

        if (_clip != null)
        {
            mAudioBgm.clip = _clip;
            mAudioBgm.Play();
            mBgmFadeInOut = DOVirtual.Float(0, volumeBgm, 0.5f, OnChangedBgmVolume)
                .SetUpdate(true)
                .SetEase(Ease.Linear);
        }
    }

    /// <summary>
    /// After the fade the clip is cleared, but the source volume stays at zero until a later fade
    /// or a volumeBgm assignment raises it.
    /// </summary>
    public void BGM_FadeOut()
    {
        StopFadeInOutTween();

        mBgmFadeInOut = DOVirtual.Float(volumeBgm, 0, 0.5f, OnChangedBgmVolume)
            .SetUpdate(true)
            .SetEase(Ease.Linear).OnComplete(On_FadeOut_Finish);
    }

    void On_FadeOut_Finish()
    {
        mAudioBgm.clip = null;
    }

    void ChangeBgmToNextBgm()
    {
        mAudioBgm.clip = mClipNextBgm;
        mAudioBgm.Play();
        mClipNextBgm = null;
    }

    void OnChangedBgmVolume(float _volume)
    {
        mAudioBgm.volume = _volume;
    }

    /// <summary>
    /// The first entry arms the Update countdown; repeats of a clip inside the window are dropped
    /// rather than stacked.
    /// </summary>
    public void PlayEffect_Mix(AudioClip _clip)
    {
        if (mClipBuffer.Contains(_clip) == false)
        {
            mSomethingInBuffer = true;
            mClipBuffer.Add(_clip);
            mAudioEffect.PlayOneShot(_clip);
        }
    }

    public void PlayOneShot(AudioClip _clip)
    {
        if (_clip != null)
            mAudioEffect.PlayOneShot(_clip);
    }

    /// <summary>
    /// Because this uses Play on one source, a new UI sound cuts off the one still playing, unlike
    /// the overlapping PlayOneShot effects.
    /// </summary>
    public void PlayUiSound(AudioClip _clip)
    {
        if (_clip == null)
            return;

        mAudioUi.clip = _clip;
        mAudioUi.Play();
    }

    /// <summary>
    /// Writes straight to the music source, so a running fade overrides it on its next step. This
    /// also raises onChangedEffectVolume.
    /// </summary>
    public float volumeBgm
    {
        get { return mVolumeBgm; }
        set
        {
            mVolumeBgm = value;
            mAudioBgm.volume = mVolumeBgm;
            PUtil.Toss(onChangedEffectVolume);
            SaveVolumeBgmToLocal();
        }
    }

    public float volumeEffect
    {
        get { return mVolumeEffect; }
        set
        {
            mVolumeEffect = value;
            mAudioUi.volume = mVolumeEffect;
            mAudioEffect.volume = mVolumeEffect;
            PUtil.Toss(onChangedEffectVolume);
            SaveVolumeEffectToLocal();
        }
    }

    public bool BGMLoop
    {
        set
        {
            mAudioBgm.loop = value;
        }
    }

    /// <summary>
    /// Counts down only while the buffer holds clips, then empties it and resets the window.
    /// </summary>
    void Update()
    {
        if (mSomethingInBuffer)
        {
            mRemainToClear -= Time.unscaledDeltaTime;
            if (mRemainToClear < 0)
            {
                mRemainToClear = MIXER_INTERVAL;
                mClipBuffer.Clear();
                mSomethingInBuffer = false;
            }
        }
    }

    void SaveVolumeBgmToLocal()
    {
        PlayerPrefs.SetFloat(KEY_VOLUME_BGM, mVolumeBgm);
    }
    void SaveVolumeEffectToLocal()
    {
        PlayerPrefs.SetFloat(KEY_VOLUME_EFFECT, mVolumeEffect);
    }
    /// <summary>
    /// Mute flags are stored as 1 or 0; the readers below treat only 1 as muted.
    /// </summary>
    void SaveMuteBgmToLocal()
    {
        int v = 0;
        if (muteBgm)
            v = 1;
        PlayerPrefs.SetInt(KEY_MUTE_BGM, v);
    }
    void SaveMuteEffectToLocal()
    {
        int v = 0;
        if(muteEffect)
            v = 1;
        PlayerPrefs.SetInt(KEY_MUTE_EFFECT, v);
    }

    /// <summary>
    /// Missing keys default to full volume and to unmuted.
    /// </summary>
    float GetVolumeBGMFromLocal()
    {
        return PlayerPrefs.GetFloat(KEY_VOLUME_BGM, 1);
    }
    float GetVolumeEffectFromLocal()
    {
        return PlayerPrefs.GetFloat(KEY_VOLUME_EFFECT, 1);
    }
    bool GetMuteBgmFromLocal()
    {
        return PlayerPrefs.GetInt(KEY_MUTE_BGM, 0) == 1;
    }
    bool GetMuteEffectFromLocal()
    {
        return PlayerPrefs.GetInt(KEY_MUTE_EFFECT, 0) == 1;
    }
}
