using UnityEngine;
using System;
using UnityEngine.Purchasing;
using System.Collections.Generic;

public class DominoRotationManager : MonoBehaviour
{
    public static DominoRotationManager Ins { get; private set; }

    List<MonoBehaviour> m_list = new List<MonoBehaviour>();
    private bool m_isPause = false;

    private float mDominoStickRotSpeed = 200f;
    private float speedForWhenTurnToFree = 200f;
    private float mTargetSpeed = 200f;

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
        mTargetSpeed = 200f;
        dominoStickRotSpeed = 200f;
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
            dominoStickRotSpeed = Mathf.Lerp(dominoStickRotSpeed, mTargetSpeed, Time.deltaTime);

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
        mLimitSpeed = 350f;
        speedForWhenTurnToFree = 350f;
    }

    public void SetSpeedForLandDash()
    {
        rotationType = DominoRotaionType.Limit;
        mLimitSpeed = 700f;
        speedForWhenTurnToFree = 350f;
    }

    public void SetSpeedForLandBackDash()
    {
        rotationType = DominoRotaionType.Limit;
        mLimitSpeed = 50f; 

        if (mTargetSpeed > 200f)
        {
            speedForWhenTurnToFree = mTargetSpeed;
        }
        else
        {
            speedForWhenTurnToFree = 200f;
        }
    }

    // =============================== JUDGE TOUCH CIRCLE EVENT ========================

    public void SpeedEffect(HitJudgeType type)
    {
        switch (type)
        {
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
        dominoStickRotSpeed = 50f;
        mTargetSpeed = LimitDominoStickRotSpeed;
    }

    private void ChangeTargetSpeed(float speed)
    {
        if(speed > 0)
        {
            mTargetSpeed += 10f * speed;
            if (mTargetSpeed > 350f)
            {
                mTargetSpeed = 350f;
            }
        }
    }   
}
