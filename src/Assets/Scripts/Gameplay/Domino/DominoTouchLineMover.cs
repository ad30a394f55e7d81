/*
 * Works as a single instance that follows the current play. While playing, Co_Play reads
 * DominoObject.LastPlayObject each frame; when it is a stick, the mover remembers it and moves to
 * its crash point, and otherwise it forgets it. GetTouchDistFromCenter returns 0 when no stick is
 * held.
 */
#pragma warning disable 649
using UnityEngine;
using System.Collections;

public class DominoTouchLineMover : MonoBehaviour
{
	private Transform mTn;
	private PFSM mFsm;
	private DominoStick mMoveDominoStick;

	public static DominoTouchLineMover Ins { get; private set; }

	void Awake()
	{
		Ins = this;
		mTn = transform;
		mFsm = PFSM.Get(gameObject);
	}

	void OnDestroy()
	{
		// Clears Ins only if no newer instance has replaced it.
		if(Ins == this)
			Ins = null;
	}

	// initlize
	public void In_Initlize()
	{
		mFsm.ChangeState(State.INITLIZE);
	}

	public void In_Play()
	{
		mFsm.ChangeState(State.PLAY, StopAllCoroutines);

		StartCoroutine(Co_Play());
	}

	public bool IsOnDominoStick()
	{
		return mMoveDominoStick != null;
	}


	public DominoStick GetMoveStick()
	{
		return mMoveDominoStick;
	}

	public float GetTouchDistFromCenter()
	{
		if(mMoveDominoStick == null)
			return 0;

		return mMoveDominoStick.GetTouchDistFromCenter();
	}

	IEnumerator Co_Play()
	{
		mMoveDominoStick = null;

		while(true)
		{
			// Checked every frame, so the held stick changes as soon as the last played object
			// changes.
			if(DominoObject.LastPlayObject.dominoType == DominoType.Stick)
			{
				mMoveDominoStick = DominoObject.LastPlayObject as DominoStick;
				
				SetPosition(mMoveDominoStick.GetPointOfCrash());
			}
			else
			{
				mMoveDominoStick = null;
			}
				
			yield return null;
		}
	}

	public void SetPosition(Vector3 _pos)
	{
		mTn.position = _pos;
	}

	public Vector3 Position
	{
		get { return mTn.position; }
	}

}
