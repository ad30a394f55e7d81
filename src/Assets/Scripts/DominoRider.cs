/*
 * Moves a target transform along a chain of domino objects at a speed in units per second,
 * following one hit line per object. In_Play enters PLAY and starts Co_Play; leaving PLAY through
 * In_Stop or another state change runs Out_Play, which stops the coroutine. On each object the
 * position advances until its squared distance from the line start reaches the squared line
 * length. The next pack's object then takes over and onChanged is called. The run ends at a null
 * object, calling onStop(null), or at a toy other than the start, calling onStop(pack) unless in
 * dash mode.
 */
using System;
using System.Collections;
using UnityEngine;



public class DominoRider : MonoBehaviour
{

    private PFSM mFsm;

	/// <summary>
	/// Set only by the dash overload and kept until that overload runs again. When set, it
	/// suppresses HitByRide on reached objects and onStop at toys.
	/// </summary>
	private bool m_forDash = false;
    private void Awake()
    {
        if (mFsm == null)
        {
            mFsm = gameObject.AddComponent<PFSM>();
        }
    }

	public void In_Play(bool _forDash, float speed, DominoObject startObject ,Transform target,TightType _tightType, Action<DominoObject> onChanged)
    {
		m_forDash = _forDash;
		In_Play(speed, startObject, target, _tightType, onChanged, null);
	}

    /// <summary>
    /// 讓目標移動在骨牌上，沿著骨牌旋轉
    /// </summary>
    /// <param name="speed"></param>
    /// <param name="startObject"></param>
    /// <param name="target"></param>
    public void In_Play(float speed, DominoObject startObject, Transform target, TightType _tightType, Action<DominoObject> onChanged, Action<DominoPack> onStop)
    {
        if (mFsm.currentState == State.PLAY)
        {
            return;
        }
        mFsm.ChangeState(State.PLAY, Out_Play);
        StartCoroutine(Co_Play(speed, startObject, target, _tightType, onChanged, onStop));
    }

    private void Out_Play()
    {
        StopAllCoroutines();
    }

    private IEnumerator Co_Play(float speed, DominoObject startObject, Transform target, TightType _tightType, Action<DominoObject> onChanged, Action<DominoPack> onStop)
    {

        if (startObject.dominoType == DominoType.Toy)
        {
            // A start toy with this id hands the run to the next pack's object.
            if ((startObject as DominoToy).toyId == 12)
            {
                startObject = startObject.DominoPack.NextPack.dominoObject;
            }
        }

        var dominoStart = startObject;
        var domino = startObject;
        while (true)
        {
            if (domino == null)
            {
				if(onStop != null)
				{
					onStop(null);
				}
                yield break;
            }

            var pack = domino.DominoPack;
			if (domino != dominoStart)
			{
				if (domino.dominoType == DominoType.Toy)
				{
					if (!m_forDash)
					{
						if (onStop != null)
						{
							onStop(pack);
						}
					}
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
            // Compares squares, so no square root is needed. A line of length 2 gives 4, and the
            // object is left once the position is 2 or more from the line start.
            totalDist = Vector2.SqrMagnitude(p1 - a);

            while (true)
            {
                // Scaled by deltaTime, so speed is in units per second.
                curPos += (dir * Time.deltaTime * speed);
                Runner.SetTRS(target, curPos, pack.GetPackRotation(),_tightType);

                if (Vector2.SqrMagnitude(curPos - p1) >= totalDist)
                {
                    //change player pos
                    domino = pack.NextPackOjbect;
					if(!m_forDash && domino != null)
					{
						domino.DominoPack.HitByRide();
					}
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


    public void In_Stop()
    {
        if (mFsm.currentState == State.STOP)
        {
            return;
        }
        mFsm.ChangeState(State.STOP);
    }
}
