/*
 * Moves a target along domino hit lines like the dash-capable rider, but can be paused, resumed or
 * sped up mid-run and exposes its position in currentPos. In_Play enters PLAY, stores the speed
 * and starts Co_Play; leaving PLAY stops it through Out_Play. The target snaps to the first
 * object's start, then advances each frame until the squared distance from the line start reaches
 * the squared line length. It then calls HitByRide and onChanged for the next pack's object. The
 * run stops without a callback at a null object or at a toy other than the start.
 */
using System;
using System.Collections;
using UnityEngine;



public class DominoRider2 : MonoBehaviour
{

    private PFSM mFsm;

    /// <summary>
    /// Written every moving frame, for callers that read where the rider is.
    /// </summary>
    public Vector3 currentPos;

    /// <summary>
    /// Read every frame, so SetSpeed takes effect in the middle of a line.
    /// </summary>
    private float mSpeed = 0;

    private bool mPause = false;
    private void Awake()
    {
        if (mFsm == null)
        {
            mFsm = gameObject.AddComponent<PFSM>();
        }
    }

    /// <summary>
    /// 讓目標移動在骨牌上，沿著骨牌旋轉
    /// </summary>
    /// <param name="_speed"></param>
    /// <param name="startObject"></param>
    /// <param name="target"></param>
    public void In_Play(float _speed, DominoObject startObject, Transform target, TightType _tightType, Action<DominoObject> onChanged)
    {
        if (mFsm.currentState == State.PLAY)
        {
            return;
        }
        mFsm.ChangeState(State.PLAY, Out_Play);
        mSpeed = _speed;
        StartCoroutine(Co_Play(startObject, target, _tightType, onChanged));
    }

   

    private void Out_Play()
    {
        StopAllCoroutines();
    }

    private IEnumerator Co_Play(DominoObject startObject, Transform target, TightType _tightType, Action<DominoObject> onChanged)
    {
        mPause = false;

        var dominoStart = startObject;
        var domino = startObject;

        bool first = true;
        while (true)
        {
            // Pause is checked in both loops, so the rider freezes at once. Frames keep passing
            // while it is frozen.
            if (mPause)
            {
                yield return null;
                continue;
            }
            if (domino == null)
            {
                yield break;
            }

            var pack = domino.DominoPack;
            if (domino != dominoStart)
            {
                if (domino.dominoType == DominoType.Toy)
                {
                    yield break;
                }
            }

            Vector2 p1 = Vector2.zero;
            Vector2 a = Vector2.zero;
            Vector2 dir = Vector2.zero;
            Vector2 curPos = Vector2.zero;
            float totalDist = 0;

            p1 = domino.hitLineStart;
            a = domino.hitLineEnd;
            dir = (a - p1).normalized;
            curPos = domino.GetHitBottom();
            totalDist = Vector2.SqrMagnitude(p1 - a);

            // Only the first object snaps position and rotation. Later objects continue through
            // SetTRS from their own hit bottom.
            if (first)
            {
                first = false;
                target.position = curPos;
                target.rotation = pack.GetPackRotation();
            }

            while (true)
            {
                if (mPause)
                {
                    yield return null;
                    continue;
                }
                curPos += (dir * Time.deltaTime * mSpeed);
                currentPos = curPos;
                Runner.SetTRS(target, curPos, pack.GetPackRotation(), _tightType);

                if (Vector2.SqrMagnitude(curPos - p1) >= totalDist)
                {
                    //change player pos
                    domino = pack.NextPackOjbect;
                    // With no next object the inner loop breaks, and the outer loop then ends the
                    // run.
                    if (domino == null)
                    {
                        break;
                    }
                    domino.DominoPack.HitByRide();
                    if (onChanged != null)
                    {
                        onChanged(domino);
                    }
                    break;
                }
                yield return null;
            }
            yield return null;
        }
    }

    internal void SetSpeed(float _v)
    {
        mSpeed = _v;
    }

    internal void Resume()
    {
        mPause = false;
    }

    internal void Pause()
    {
        mPause = true;
    }

    public void In_Stop()
    {
        if (mFsm.currentState == State.STOP)
        {
            return;
        }
        mFsm.ChangeState(State.STOP);
    }
}
