/*
 * Spawns a fog prefab at break points along a player's domino chain. Play must run its steps in
 * order: load the prefab, fill the break points 30, 60 and 90, record the player, then walk the
 * chain. During the walk it places fog on the 30th, 60th and 90th touch domino. OnJudged counts
 * Perfect and Good judgements. When that count hits a break point, it places fog on the stick
 * after the judged one.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameBrake_Fog : MonoBehaviour {

	public static GameBrake_Fog ins { get; private set; }

	private GameObject res;

	List<int> mBrakePoint = new List<int>();

	PlayerType mOnwer;

	bool mActiveEvent = false;
	bool mIsPlaying = false;
	int mBrakeCount = 0;

	public void Play( PlayerType playerType ) {
		LoadResource();
		MakeBrakePoint();
		SetPlayerType(playerType);
		
		// 도미노 미리 브레이크 수를 검사하여
		// 연기가 나타날 브레이크 포인트를 설정한다.
		GenerateSmokeByBreakPoint();
	}

	private void GenerateSmokeByBreakPoint() {
		DominoPack firstPack = PlayManager.GetInstance(mOnwer).pipeRoot.firstDominoPack;
		int brakeCount = 0;

		/** 도미노를 순환하면 순번을 매긴다. */
		while( ( firstPack = firstPack.NextPack ) != null ) {
			if( firstPack.DominoStick_unSafe != null ) {
				if(firstPack.DominoStick_unSafe.IsTouchDomino ) {
					brakeCount++;
					if( IsBrakePoint( brakeCount) ) {
						GenerateSmoke( firstPack.DominoStick_unSafe.GetCenter() );
					}
				}
			}
		}
	}

	private bool IsBrakePoint( int count ) {
		return mBrakePoint.Contains(count);
	}

	void LoadResource() {
		if( res == null ) {
			res = Resources.Load<GameObject>("Effect/effect_brake_fog");
		}
	}

	void MakeBrakePoint() {
		// The Count check stops repeated Play calls from adding duplicate points.
		if( mBrakePoint.Count == 0 ) {
			mBrakePoint.Add( 30 );
			mBrakePoint.Add( 60 );
			mBrakePoint.Add( 90 );
		}
	}

	void SetPlayerType( PlayerType playerType ) {
		mOnwer = playerType;
	}

	public void Stop( ) {

	}

	void AddEvent() {
		if( !mActiveEvent ) {
			mActiveEvent = true;
			PlayManager.GetInstance( mOnwer ).onJudged += OnJudged;
		}
	}

	void RevEvent() {
		if(mActiveEvent ) {
			mActiveEvent = false;
			// Unsubscribes only while a manager still exists for the owner.
			if( PlayManager.GetInstance( mOnwer ) != null ) {
				PlayManager.GetInstance(mOnwer).onJudged -= OnJudged;
			} 
		}
	}

	void OnJudged( HitJudgeType arg1, DominoStick arg2 ) {
		if( IsBrakeCountUp( arg1 ) ) {
			PlusBrakeCount(1, arg2);
		}
	}

	void PlusBrakeCount( int v, DominoStick arg2 ) {
		mBrakeCount += v;

		if( mBrakePoint.Contains(mBrakeCount) ) {
			GenerateSmoke_NextTouchAble(arg2);
		}
	}

	void GenerateSmoke_NextTouchAble( DominoStick arg2 ) {
		DominoStick nextTouchAble = null;

		// Starts from the stick in the next pack. However the loop exits, nextTouchAble ends up as
		// that stick.
		arg2 = arg2.DominoPack.NextPack_Stick;
		while( arg2 != null ) {
			nextTouchAble = arg2;
			arg2 = arg2.DominoPack.NextPack_Stick;
			if( arg2 != null ) {
				break;
			}
		}

		if( nextTouchAble != null ) {
			GenerateSmoke( nextTouchAble.GetCenter() );
		}
	}

	private void GenerateSmoke( Vector3 pos ) {
		GameObject go = GameObject.Instantiate(res);
		go.transform.position = pos;
	}

	private bool IsBrakeCountUp( HitJudgeType arg1 ) {
		switch( arg1 ) {
			case HitJudgeType.Perfect:
			case HitJudgeType.Good:
				return true;
			case HitJudgeType.Null:
			case HitJudgeType.Bad:
			case HitJudgeType.Miss:
			case HitJudgeType.Dash:
				return false;
		}
		return false;
	}

	internal static GameBrake_Fog Get() {
		GameObject go = new GameObject("GameBrake_Fog");
		return go.AddComponent<GameBrake_Fog>();
	}
}
