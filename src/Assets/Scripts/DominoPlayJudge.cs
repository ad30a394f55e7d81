/*
 * Judges the local player's taps against the domino sticks the run is hitting. GamePlayEvent
 * reports each newly hit pack, and the judge shifts it into current and previous. If the previous
 * stick was touchable and left untouched, a Miss is reported. While the PFSM is in
 * TOUCH_TOUCHABLE, a per-frame coroutine reads the mouse. A press grades the first touchable stick
 * among the previous pack, the current pack and the next two, using the travel left. A press on a
 * stream start begins a hold that marks stream sticks while dragging and is judged at the stream
 * end on release. Results go out through onUserTouch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class DominoPlayJudge : MonoBehaviour
{
    public static DominoPlayJudge Ins
    {
        get;private set;
    }

	private PFSM mFsm;

	/// <summary>
	/// Pause calls nest: m_isPause turns on at the first Pause and off only when Resume brings the
	/// count back to zero, so two Pauses need two Resumes.
	/// </summary>
	private bool m_isPause = false;
	private int m_pauseCount = 0;

	private bool mAddedEvent = false;


	private DominoPack mPreviousPack = null;
	private DominoPack mCurrentPack = null;

	/// <summary>
	/// Hold state, set when a stream-start stick is pressed and cleared on release or when a miss
	/// is judged.
	/// </summary>
	private bool mIsStreamTouching = false;
	private DominoStick mLastStreamTouchStick = null;
	private DominoObject mStickStreamStarter = null;
	/// <summary>
	/// The latest result, reused for sticks marked while dragging along a stream.
	/// </summary>
	private HitJudgeType mLastHitJudgeType;

	public Action<HitJudgeType,DominoStick> onUserTouch;

	public Action onTouchInSortTimeWithCrashToy;

	private void Awake()
    {
		Ins = this;
        // Multi-touch is off so one touch is reported; the mouse-button reads in Co_TouchAble
        // stand for it.
        Input.multiTouchEnabled = false;
		if(mFsm == null)
		{
			mFsm = PFSM.Get(this.gameObject);
		}
    }

    private void OnDestroy()
    {
		if(Ins == this)
		{
			Ins = null;
		}
		mFsm.ForceOut();
		RevEvent();
    }

	/// <summary>
	/// Takes effect only from NOT_PLAY, and subscribes to hit events there.
	/// </summary>
	public void In_Initlize()
	{
		if (mFsm.currentState == State.NOT_PLAY)
		{
			mFsm.ChangeState(State.INITLIZE);
			AddEvent();
		}
	}

	public void In_TouchAble()
	{
		if (mFsm.currentState == State.TOUCH_TOUCHABLE)
		{
			return;
		}
		// Out_TouchAble is handed to the state change; it stops all coroutines, ending
		// Co_TouchAble.
		mFsm.ChangeState(State.TOUCH_TOUCHABLE, Out_TouchAble);
		StartCoroutine(Co_TouchAble());
	}

	public void In_Stop()
	{
		if (mFsm.currentState == State.STOP)
		{
			return;
		}
		mFsm.ChangeState(State.STOP);
	}

	public void Pause()
	{
		m_pauseCount++;

		if (m_pauseCount == 1)
		{
			m_isPause = true;
		}
	}

	public void Resume()
	{
		m_pauseCount--;

		if (m_pauseCount == 0)
		{
			m_isPause = false;
		}
	}

	private void AddEvent()
	{
		// Prevents subscribing the handler twice; RevEvent clears it again.
		if (mAddedEvent)
		{
			return;
		}
		mAddedEvent = true;
		var ins = GamePlayEvent.GetInstance(PlayerType.Local);		
		ins.onNewHitDominoPack += this.OnNewHitDominoPack;
	}

	private void RevEvent()
	{
		if (!mAddedEvent)
		{
			return;
		}
		mAddedEvent = false;
		var ins = GamePlayEvent.GetInstance(PlayerType.Local);
		if (ins != null)
		{
			ins.onNewHitDominoPack -= this.OnNewHitDominoPack;
		}
	}



	/// <summary>
	/// The packs shift even when paused or not touchable, so the touch window stays current; only
	/// the judging is skipped.
	/// </summary>
	private void OnNewHitDominoPack(DominoPack pack)
	{
		mPreviousPack = mCurrentPack;
		mCurrentPack = pack;

		if (m_isPause)
		{
			return;
		}

		if (mFsm.currentState != State.TOUCH_TOUCHABLE)
		{
			return;
		}

		JudgeFail(mPreviousPack);
	}


	/// <summary>
	/// Walks from the stick, forward or backward along stick packs, cancelling stream state until a
	/// stick is not stream-touched or none is left. With effectLand, stream lands it passes are
	/// turned normal too.
	/// </summary>
	public static void ChangeNoramlStickForStream(DominoStick stick,bool reverse,bool effectLand)
	{
		if (stick == null)
		{
			return;
		}
		
		DominoStick next = stick;
		for (; ; )
		{
			if (next == null)
			{
				break;
			}

			if(!next.IsStreamTouch)
			{
				break;
			}

			next.CancelStream();

			if (effectLand && next.DominoPack.Land.LandType == LandType.Stream)
			{
				(next.DominoPack.Land as DominoLand_Stream).ChangeNormal();
			}
			if (reverse)
			{
				next = (next.DominoPack.PreviousPack_Stick);
			}
			else
			{
				next = (next.DominoPack.NextPack_Stick);
			}

		}

	}

	/// <summary>
	/// Skips packs without a touchable, untouched stick. Otherwise it ends any stream hold, reverts
	/// the stream chain or touch-domino state and reports a Miss.
	/// </summary>
	private void JudgeFail(DominoPack pack)
	{
		if(pack == null)
		{
			return;
		}
		if(pack.dominoObject.dominoType != DominoType.Stick)
		{
			return;
		}
		if (!pack.DominoStick_unSafe.IsTouchAble)
		{
			return;
		}

		if(pack.DominoStick_unSafe.IsTouched)
		{
			return;
		}

		if (mIsStreamTouching)
		{
			mIsStreamTouching = false;
		}


		if (pack.DominoStick_unSafe.IsStreamTouch )
		{
			
			ChangeNoramlStickForStream(pack.DominoStick_unSafe, false, true);
		}
		else if (pack.DominoStick_unSafe.IsTouchDomino)
		{
			pack.DominoStick_unSafe.Change_NormalDomino_FromTouchDomino();
		}
		Event_UserTouch(HitJudgeType.Miss, mPreviousPack.DominoStick_unSafe);
	}

	private void Out_TouchAble()
	{
		StopAllCoroutines();
	}

	/// <summary>
	/// Each frame checks button down, then held, then released. Presses over 2D UI are ignored.
	/// While paused, input is not read but the loop keeps running.
	/// </summary>
	private IEnumerator Co_TouchAble()
	{
		while (true)
		{
			if (!m_isPause)
			{
				if (Input.GetMouseButtonDown(0))
				{
					if (!PUiCam.ins.IsUiTouch2D(Input.mousePosition))
					{
						PressDomino();
					}
				}
				else if (Input.GetMouseButton(0))
				{
					PressingDomino();

				}
				else if (Input.GetMouseButtonUp(0))
				{
					ReleaseDomino();
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Touch window: slot 0 previous pack, 1 current, 2 and 3 the next two packs along NextPack.
	/// </summary>
	private DominoPack[] mListForTouch = new DominoPack[4];

	private void FillTouchList()
	{
		mListForTouch[0] = mPreviousPack;
		mListForTouch[1] = mCurrentPack;
		if (mListForTouch[1] != null)
		{
			mListForTouch[2] = mListForTouch[1].NextPack;
		}
		else
		{
			mListForTouch[2] = null;
		}

		if (mListForTouch[2] != null)
		{
			mListForTouch[3] = mListForTouch[2].NextPack;
		}
		else
		{
			mListForTouch[3] = null;
		}
	}

	/// <summary>
	/// With filterStreamEnd, only sticks whose StreamTouchType is End qualify.
	/// </summary>
	private bool CanTouchStick(DominoPack pack, bool filterStreamEnd)
	{

		if (pack == null)
		{
			return false;
		}
		if (!pack.HasDominoStick)
		{
			return false;
		}
		if (pack.DominoStick_unSafe.IsTouched)
		{
			return false;
		}
		if (!pack.DominoStick_unSafe.IsTouchAble)
		{
			return false;
		}
		if (filterStreamEnd && pack.DominoStick_unSafe.StreamTouchType != StreamType.End)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Slot 0 is tested alone. From slot 1 on, a null pack or a pack without a stick ends the
	/// search with -1. If slot 1 is touched and slot 2 has no stick, a stick in slot 3 is never
	/// reached.
	/// </summary>
	private int FoundTouchAbleStickInTouchList(bool filterStreamEnd)
	{
		for (int i = 0; i < mListForTouch.Length; i++)
		{
			if (i == 0)
			{
				if (CanTouchStick(mListForTouch[i], filterStreamEnd))
				{
					return i;
				}
			}
			else
			{

				if (mListForTouch[i] == null)
				{
					return -1;
				}
				else
				{
					if (!mListForTouch[i].HasDominoStick)
					{
						return -1;
					}
					else
					{
						if (CanTouchStick(mListForTouch[i], filterStreamEnd))
						{
							return i;
						}
					}
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// 教學觸碰
	/// </summary>
	public void TutoTouch()
	{
		this.PressDomino();
	}

	/// <summary>
	/// 教學觸碰
	/// </summary>
	/// <param name="_stick"></param>
	public void TutoTouch(DominoStick _stick)
	{
		if (!_stick.IsTouched)
		{
			Point_Calculate(_stick, 0);
		}
	}


	/// <summary>
	/// With no touchable stick, a Miss is reported for the current pack's stick when it has one.
	/// </summary>
	private void PressDomino()
	{
		FillTouchList();

		var index = FoundTouchAbleStickInTouchList(false);
		DominoStick touchStick = null;

		if (index != -1)
		{
			touchStick = mListForTouch[index].DominoStick_unSafe;
		}

		if (touchStick == null)
		{
			if (mCurrentPack != null)
			{
				if (mCurrentPack.HasDominoStick)
				{
					Event_UserTouch(HitJudgeType.Miss, mCurrentPack.DominoStick_unSafe);
				}
			}
			return;
		}

		var _dist = CalDistByIndex(index);

		touchStick.Touched_ByPress();

		if (touchStick.StreamTouchType == StreamType.Start)
		{
			mIsStreamTouching = true;

			mLastStreamTouchStick = touchStick;

			mStickStreamStarter = touchStick;
		}
		Point_Calculate(touchStick, _dist);
	}

	/// <summary>
	/// Estimates the travel left to the chosen stick. Slot 3 with a remaining distance of 0.4 and a
	/// next total of 1.2 gives 1.6, which grades Bad. Any other index gives 99, which always grades
	/// Bad.
	/// </summary>
	private float CalDistByIndex(int index)
	{
		float dist = 0;
		if (index == 0)
		{
			//下一個是終點骨牌
			dist = mListForTouch[0].dominoObject.TotalDistToNextObject;
			if (mListForTouch[1] != null)
			{
				dist += mListForTouch[1].dominoObject.MovingDistToNextObject;
			}			
		}
		else if (index == 1)
		{
			dist = mListForTouch[1].dominoObject.MovingDistToNextObject;
		}
		else if (index == 2)
		{
			dist = mListForTouch[1].dominoObject.RemainDistToNextObject;
		}
		else if (index == 3)
		{
			dist = mListForTouch[1].dominoObject.RemainDistToNextObject + mListForTouch[2].dominoObject.TotalDistToNextObject;
		}
		else
		{
			dist = 99;
		}

		return dist;
	}

	/// <summary>
	/// While a stream hold is active, marks the current pack's stick if it belongs to the stream,
	/// is untouched and is not the end, and reports the last result for it.
	/// </summary>
	private void PressingDomino()
	{
		if (!mIsStreamTouching)
		{
			return;
		}

		if(mStickStreamStarter == mCurrentPack)
		{
			return;
		}

		if(mCurrentPack == null)
		{
			return;
		}

		if (!mCurrentPack.HasDominoStick)
		{
			return;
		}

		var targetStick = mCurrentPack.DominoStick_unSafe;


		if (targetStick.IsTouched)
		{
			return;
		}

		if (targetStick.IsStreamTouch && targetStick.StreamTouchType != StreamType.End)
		{
			mLastStreamTouchStick = targetStick;
			mLastStreamTouchStick.Touched_ByPressing();

			Event_UserTouch(this.mLastHitJudgeType,this.mLastStreamTouchStick);
		}
	}

	/// <summary>
	/// With no stream-end stick in the window, it reports a Miss on the last marked stick and
	/// reverts the stream forward from its start, lands included. Otherwise it grades the end stick
	/// and reverts backward from it, leaving lands alone. Hold state is cleared either way.
	/// </summary>
	private void ReleaseDomino()
	{
		if (!mIsStreamTouching)
		{
			return;
		}

		FillTouchList();

		int index = FoundTouchAbleStickInTouchList(true);


		DominoStick targetStick = null;
		if (index != -1)
		{
			targetStick = mListForTouch[index].DominoStick_unSafe;
		}
		if (targetStick == null)
		{
			//fail
			mLastStreamTouchStick.isJudged = false;
			Event_UserTouch(HitJudgeType.Miss, mLastStreamTouchStick);
			ChangeNoramlStickForStream(mStickStreamStarter as DominoStick, false, true);
		}
		else
		{
			var _dist = CalDistByIndex(index);
			Point_Calculate_ByRelease(targetStick, _dist);
			ChangeNoramlStickForStream(targetStick, true, false);
		}
		mIsStreamTouching = false;
		mLastStreamTouchStick = null;
		mStickStreamStarter = null;

	}

	private void Point_Calculate_ByRelease(DominoStick _stick, float _dist)
	{
		if (_stick.StreamTouchType != StreamType.End)
		{
			_stick.isJudged = false;
			Event_UserTouch(HitJudgeType.Miss, _stick);
		}
		else
		{
			Point_Calculate(_stick, _dist);
		}
	}

	/// <summary>
	/// Thresholds: 0.3 is Perfect, 0.31 is Good, 1.0 is Good, 1.01 is Bad.
	/// </summary>
	private void Point_Calculate(DominoStick _stick, float dist)
	{
		if (dist <= 0.3f)
		{
			Event_UserTouch(HitJudgeType.Perfect, _stick);
		}
		else if (dist <= 1.0f)
		{
			Event_UserTouch(HitJudgeType.Good, _stick);
		}
		else
		{
			Event_UserTouch(HitJudgeType.Bad, _stick);
		}
	}

	private void Event_UserTouch(HitJudgeType type,DominoStick judgeStick)
	{
		// Stored before invoking so PressingDomino can repeat it.
		mLastHitJudgeType = type;
		if(onUserTouch != null)
		{
			onUserTouch(type, judgeStick);
		}
	}
}
