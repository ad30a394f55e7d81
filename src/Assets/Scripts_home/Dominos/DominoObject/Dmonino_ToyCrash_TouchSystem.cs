/*
 * Measures when the player taps around the moment a chain starts toppling, and reports the timing
 * through a callback. In_ReadyToCrash stores the start domino and two callbacks, then starts a
 * coroutine. Each frame, that coroutine checks the local player's last played object and finishes
 * once it is a non-Empty object other than the start domino. If a mouse press came first, the
 * value reported is the time since that press. Otherwise a half-second bonus window reports how
 * long after that moment a press came, or -1 if none did. A tutorial dash flag, once set, forces
 * the next reported value to 0 and is then cleared; Lock blocks new starts and switches a waiting
 * run to STOP.
 */
using System;
using System.Collections;
using UnityEngine;

public class Dmonino_ToyCrash_TouchSystem : MonoBehaviour
{

    public static Dmonino_ToyCrash_TouchSystem Ins { get; private set; }

    private PFSM mFsm;

    private DominoObject mStartDomino;

    /// <summary>
    /// While locked, In_ReadyToCrash returns without starting anything; unlocking only lifts that
    /// block and does not resume a run that was stopped.
    /// </summary>
    private GameLock m_lock = new GameLock();

    private Action<DominoPack, float> mOnFinishCrashed;
    private Action mOnCrashed;

    private bool m_isToutoDash;

    /// <summary>
    /// Time at which the waiting loop saw the chain move past the start domino; the bonus window
    /// measures late presses from this moment.
    /// </summary>
    private float mReadyToCrashEndTime;

    private void Awake()
    {
        Ins = this;
        mFsm = gameObject.AddComponent<PFSM>();
    }

    private void OnDestroy()
    {
        if (Ins == this)
        {
            Ins = null;
        }
        mFsm.ForceOut();
    }

    public void Lock(bool _b)
    {
        if (_b)
        {
            m_lock.Lock();
            // Only a run that is still waiting is switched to STOP; in other states locking just
            // blocks later starts.
            if (mFsm.currentState == State.ReadyToCrash)
            {
                In_Stop();
            }
        }
        else
        {
            m_lock.UnLock();
        }
    }

    public void In_ReadyToCrash(DominoObject dominoObject, Action onCrashed, Action<DominoPack, float> onFinishCrashed)
    {
        if (m_lock.isLock)
        {
            return;
        }

        mFsm.ChangeState(State.ReadyToCrash, Out_ReadyToCrash);

        // Each call overwrites the start domino and both callbacks, so the callbacks from a
        // previous call are dropped.
        mStartDomino = dominoObject;
        mOnFinishCrashed = onFinishCrashed;
        mOnCrashed = onCrashed;
        StartCoroutine(Co_ReadyToCrash());
    }

    public void SetTutoDash()
    {
        m_isToutoDash = true;
    }

    /// <summary>
    /// Follows NextPack links from pack and returns the first object that is not empty, or null at
    /// the end of the chain or at the first pack whose object is null; packs Empty, Empty, Stick
    /// return the Stick.
    /// </summary>
    DominoObject FindNextDominoOjbectNotEmpty(DominoPack pack)
    {

        while (true)
        {
            if (pack == null)
            {
                return null;
            }
            if (pack.isDominoObjectNull)
            {
                return null;
            }
            if (pack.isDominoObjectEmpty == false)
            {
                break;
            }
            pack = pack.NextPack;
        }

        return pack.dominoObject;
    }


    private void Out_ReadyToCrash()
    {
        StopAllCoroutines();
    }

    private void In_BonusTouchTime()
    {
        mFsm.ChangeState(State.BonusTouchTime, Out_BonusTouchTime);

        StartCoroutine(Co_BonusTouchTime());
    }
    private void Out_BonusTouchTime()
    {
        StopAllCoroutines();
    }



    public void In_Stop()
    {
        mFsm.ChangeState(State.STOP, StopAllCoroutines);
    }

    IEnumerator Co_ReadyToCrash()
    {
        var playerInfo = PlayManager.GetInstance(PlayerType.Local).playerInfo;

        // 시작점 터치 시간
        float hitTime = Time.time;
        // Only the first press is recorded; later presses do not move hitTime.
        bool touched = false;

        while (true)
        {
            if (!touched && Input.GetMouseButtonDown(0))
            {
                touched = true;
                hitTime = Time.time;
            }
            // Empty objects passed over do not end the wait; only a real object other than the
            // start domino does.
            if (playerInfo.lastPlayObject.dominoType != DominoType.Empty)
            {
                if (playerInfo.lastPlayObject != mStartDomino)
                {
                    mReadyToCrashEndTime = Time.time;
                    break;
                }
            }

            yield return null;
        }

        // mOnCrashed fires whether or not a press came, and before any timing is reported.
        mOnCrashed?.Invoke();

        if (touched)
        {
            // Example: a press at 10.0 s and a chain move at 10.4 s report 0.4.
            float hitBeforeTime = Time.time - hitTime;
            if (mOnFinishCrashed != null)
            {
                if (m_isToutoDash)
                {
                    m_isToutoDash = false;
                    mOnFinishCrashed(playerInfo.lastPlayObject.DominoPack, 0f);
                }
                else
                {
                    mOnFinishCrashed(playerInfo.lastPlayObject.DominoPack, hitBeforeTime);
                }
            }
        }
        else
        {
            // No press came during the wait, so a short window now times a late press instead.
            In_BonusTouchTime();
        }
    }

    IEnumerator Co_BonusTouchTime()
    {
        var playManager = PlayManager.GetInstance(PlayerType.Local);

        float t = 0;
        float hitIntervalTime = -1f;
        // The window adds up frame times, so it lasts about half a second; a press 0.2 s after the
        // end time reports 0.2, and no press keeps -1.
        while (t <= 0.5f)
        {
            if (Input.GetMouseButtonDown(0))
            {
                hitIntervalTime = Time.time - mReadyToCrashEndTime;
                break;
            }
            t += Time.deltaTime;
            yield return null;
        }

        if (mOnFinishCrashed != null)
        {
            if (m_isToutoDash)
            {
                m_isToutoDash = false;
                mOnFinishCrashed(playManager.playerInfo.lastPlayObject.DominoPack, 0f);
            }
            else
            {
                mOnFinishCrashed(playManager.playerInfo.lastPlayObject.DominoPack, hitIntervalTime);
            }
        }
    }
}
