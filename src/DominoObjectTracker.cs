/*
 * Moves this object smoothly after the last non-empty object the player's chain played. Play
 * stores the PlayManager and starts following unless some script holds a pause. Pause and Resume
 * keep a set of holders, and following resumes only when the last one releases. LateUpdate picks
 * up a changed last-played object, skipping Empty and None, and eases toward its view position
 * with SmoothDamp.
 */
using System.Collections.Generic;
using UnityEngine;

public class DominoObjectTracker : MonoBehaviour
{
    /// <summary>
    /// Scripts holding a pause right now; each is stored at most once.
    /// </summary>
    List<MonoBehaviour> m_list = new List<MonoBehaviour>();

    Transform mTn;
    Vector3 mLastPosition;

    PlayManager mPlayManager;

    Vector3 mFollowVelocity;

    const float m_smoothDamp_base = 0.15f;
    /// <summary>
    /// m_smoothDamp moves toward m_targetSmoothDamp at 0.1 per second, so a change from 0.15 to
    /// 0.02 takes about 1.3 s to settle.
    /// </summary>
    float m_targetSmoothDamp = m_smoothDamp_base;
    float m_smoothDamp = m_smoothDamp_base;

    public void Awake()
    {
        mTn = transform;
        enabled = false;
    }

    public bool isPlaying { get; private set; }
    DominoObject mLastPlayObject;
    DominoObject mLastFollowObject;

    public void Play(PlayManager manager)
    {
        if (isPlaying == true)
        {
            return;
        }
        mPlayManager = manager;

        isPlaying = true;
        // Starting while paused leaves the component disabled; the last Resume enables it.
        enabled = m_list.Count == 0;
    }

    public void Pause(MonoBehaviour _script)
    {
        if (!m_list.Contains(_script))
        {
            m_list.Add(_script);
            enabled = false;
        }
    }

    public void Resume(MonoBehaviour _script)
    {
        if (m_list.Contains(_script))
        {
            m_list.Remove(_script);
            if (m_list.Count == 0)
            {
                enabled = true;
            }
        }
    }

    public void Stop()
    {
        if (isPlaying == false)
        {
            return;
        }
        isPlaying = false;
        enabled = false;
    }


    void LateUpdate()
    {
        RefreshLastPlayObject();

        if (isPlaying && mLastFollowObject != null)
        {
            // 부활한 상태에서 첫타격은 토이를 치직 달라붙게 한다
            if (mLastFollowObject.dominoType == DominoType.Toy)
            {
                // Only a toy with isCameraFollowTight tightens damping to 0.02; a toy without it
                // keeps the current target, and any other type restores 0.15.
                if ((mLastFollowObject as DominoToy).isCameraFollowTight)
                {
                    m_targetSmoothDamp = 0.02f;
                }
            }
            else
            {
                m_targetSmoothDamp = m_smoothDamp_base;
            }


            mTn.position = Vector3.SmoothDamp(mTn.position, mLastFollowObject.GetViewPosition(), ref mFollowVelocity, m_smoothDamp);
        }

        // 한타이밍 지나면 부드럽게
        m_smoothDamp = Mathf.MoveTowards(m_smoothDamp, m_targetSmoothDamp, Time.deltaTime * 0.1f);
    }

    private void RefreshLastPlayObject()
    {
        if (mLastPlayObject != mPlayManager.playerInfo.lastPlayObject)
        {
            mLastPlayObject = mPlayManager.playerInfo.lastPlayObject;

            // Empty and None objects update mLastPlayObject but not the follow target, so the
            // tracker keeps following the last real object across such gaps.
            switch (mLastPlayObject.dominoType)
            {
                case DominoType.Empty:
                case DominoType.None:
                    break;
                default:
                    mLastFollowObject = mLastPlayObject;
                    break;
            }
        }
    }

    /// <summary>
    /// Jumps straight to the target's view position without smoothing; this needs a follow target
    /// to have been picked up already.
    /// </summary>
    internal void SetPosForTarget()
    {
        mTn.position = mLastFollowObject.GetViewPosition();
    }
}
