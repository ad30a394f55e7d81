/*
 * Singleton that owns the domino stick rotation speed. While playing and unpaused, Update eases
 * the speed toward a target each frame. Hit judgments raise the target or drop the speed, and land
 * types switch between a fixed limit speed and free easing. Any script can pause the speed to zero
 * until every pausing script resumes, and before In_Play the speed reads as zero.
 */
using UnityEngine;
using System;
using UnityEngine.Purchasing;
using System.Collections.Generic;

public class DominoRotationManager : MonoBehaviour
{
    public static DominoRotationManager Ins { get; private set; }

    /// <summary>
    /// Scripts currently pausing the speed; the pause lasts until this list empties.
    /// </summary>
    List<MonoBehaviour> m_list = new List<MonoBehaviour>();
    private bool m_isPause = false;

    private float mDominoStickRotSpeed = GameSetting.DOMINO_STICK_ROT_SPEED_BASE;
    private float speedForWhenTurnToFree = GameSetting.DOMINO_STICK_ROT_SPEED_BASE;
    private float mTargetSpeed = GameSetting.DOMINO_STICK_ROT_SPEED_BASE;

    private bool m_isPlaying = false;

    void Awake()
    {
        Ins = this;
    }

    private void OnDestroy()
    {
        if (Ins == this)
        {
            Ins = null;
        }
    }

    public void In_Play()
    {
        mTargetSpeed = GameSetting.DOMINO_STICK_ROT_SPEED_BASE;
        dominoStickRotSpeed = GameSetting.DOMINO_STICK_ROT_SPEED_BASE;
        // Starts with a fresh list, so pauses left from a previous run are dropped.
        m_list = new List<MonoBehaviour>();
        m_isPause = false;
        m_isPlaying = true;
    }

    public void In_Stop()
    {
        m_isPlaying = false;
    }

    public void Pause(MonoBehaviour _script)
    {
        // A script that pauses twice is recorded once, so one Resume clears it.
        if (!m_list.Contains(_script))
        {
            m_list.Add(_script);
            m_isPause = true;
        }
    }

    public void Resume(MonoBehaviour _script)
    {
        if (m_list.Contains(_script))
        {
            m_list.Remove(_script);
            if (m_list.Count == 0)
            {
                m_isPause = false;
            }
        }
    }

    public float dominoStickRotSpeed
    {
        get
        {
            // Readers see 0 while paused or stopped; the stored speed is kept for when play
            // resumes.
            if (m_isPause || !m_isPlaying)
            {
                return 0;
            }
            return mDominoStickRotSpeed;
        }

        set
        {
            mDominoStickRotSpeed = value;
        }
    }

    // ======================== LERP ======================

    void Update()
    {
        if (m_isPlaying && !m_isPause)
        {
            // Lerp with Time.deltaTime closes a fraction of the gap each frame. At 100 toward 200
            // with 0.02 seconds per frame, the speed becomes 102.
            dominoStickRotSpeed = Mathf.Lerp(dominoStickRotSpeed, mTargetSpeed, Time.deltaTime);

            // In Limit mode the eased value is overwritten, so the speed stays pinned to
            // mLimitSpeed.
            if (rotationType == DominoRotaionType.Limit)
            {
                dominoStickRotSpeed = mLimitSpeed;
            }
        }
    }

    DominoRotaionType rotationType;

    private float mLimitSpeed;

    const float LimitDominoStickRotSpeed = 200f;

    public void SetLimitOff()
    {
        // Only leaving a non-Free mode changes anything, and the speed jumps straight to the saved
        // free speed instead of easing.
        if (rotationType != DominoRotaionType.Free)
        {
            rotationType = DominoRotaionType.Free;
            mTargetSpeed = speedForWhenTurnToFree;
            dominoStickRotSpeed = mTargetSpeed;
        }
    }

    public void SetSpeedForDash()
    {
        rotationType = DominoRotaionType.Limit;
        mLimitSpeed = GameSetting.DOMINO_STICK_ROT_SPEED_MAX;
        speedForWhenTurnToFree = GameSetting.DOMINO_STICK_ROT_SPEED_MAX;
    }

    public void SetSpeedForLandDash()
    {
        rotationType = DominoRotaionType.Limit;
        mLimitSpeed = GameSetting.DOMINO_STICK_ROT_SPEED_DASH;
        speedForWhenTurnToFree = GameSetting.DOMINO_STICK_ROT_SPEED_MAX;
    }

    public void SetSpeedForLandBackDash()
    {
        rotationType = DominoRotaionType.Limit;
        mLimitSpeed = GameSetting.DOMINO_STICK_ROT_SPEED_BACK_DASH; 

        // Keeps a target above base as the speed to return to; otherwise it returns at base.
        if (mTargetSpeed > GameSetting.DOMINO_STICK_ROT_SPEED_BASE)
        {
            speedForWhenTurnToFree = mTargetSpeed;
        }
        else
        {
            speedForWhenTurnToFree = GameSetting.DOMINO_STICK_ROT_SPEED_BASE;
        }
    }

    // =============================== JUDGE TOUCH CIRCLE EVENT ========================

    public void SpeedEffect(HitJudgeType type)
    {
        switch (type)
        {
            // Bad and Miss share the miss penalty; Dash and any other type leave the speed alone.
            case HitJudgeType.Bad:
            case HitJudgeType.Miss:
                SetSpeedMiss();
                break;
            case HitJudgeType.Good:
                ChangeTargetSpeed(1.5f);
                break;
            case HitJudgeType.Perfect:
                ChangeTargetSpeed(2.0f);
                break;
        }
    }

    private void SetSpeedMiss()
    {
        // The speed drops at once to the miss value while the target becomes 200, so Update eases
        // it back up.
        dominoStickRotSpeed = GameSetting.DOMINO_STICK_ROT_SPEED_MISS;
        mTargetSpeed = LimitDominoStickRotSpeed;
    }

    private void ChangeTargetSpeed(float speed)
    {
        if(speed > 0)
        {
            mTargetSpeed += GameSetting.DOMINO_STICK_ROT_SPEED_PLUS * speed;
            if (mTargetSpeed > GameSetting.DOMINO_STICK_ROT_SPEED_MAX)
            {
                mTargetSpeed = GameSetting.DOMINO_STICK_ROT_SPEED_MAX;
            }
        }
    }   
}
