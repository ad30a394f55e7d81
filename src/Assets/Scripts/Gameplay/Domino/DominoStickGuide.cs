/*
 * Scales a guide effect by how far play still has to travel before it reaches its parent stick.
 * DominoStick creates the guide and calls In_Initlize, In_Play and In_Stop, and a PFSM on the same
 * object makes repeated calls return early. While playing, Co_Play measures the distance left each
 * frame and shrinks mTnEffect toward scale 1 as it closes. In_Stop deactivates the whole object.
 */
#pragma warning disable 649
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class DominoStickGuide : MonoBehaviour
{
	private PFSM mFsm;

	public DominoObject mParent;

	public DominoObject parentDominoObject
	{
		get { return mParent; }
		set { mParent = value; }
	}

	public GamePlayerInfo gamePlayerInfo { get; private set; }
	public GuideBlinkIntegratedManagement GuideBlinkIntegratedManagement { get; private set; }

	const float INTERVAL_DOMINO_MAX = 1.8f;

	public void In_Initlize(DominoStick _stick)
	{
		if(mFsm == null)
		{
			// The PFSM is added on the first call only; later calls return early while the state
			// is still INITLIZE.
			mFsm = gameObject.AddComponent<PFSM>();
		}

		if(mFsm.currentState == State.INITLIZE)
			return;

		mFsm.ChangeState( State.INITLIZE );

		gamePlayerInfo = GamePlayerInfo.GetPlayerInfo(_stick.onwer);

		this.parentDominoObject = _stick;

		mTnEffect.gameObject.SetActive(false);
	}

	// play
	public void In_Play()
	{
		if(mFsm.currentState == State.PLAY)
			return;

		// Out_Play, passed with the PLAY state, kills mSeq and stops the coroutines.
		mFsm.ChangeState( State.PLAY, Out_Play );

		mTnEffect.gameObject.SetActive(true);
		StartCoroutine(Co_Play());
	}

	private void Out_Play()
	{
		PUtil.KillTween(ref mSeq);
		StopAllCoroutines();
	}

	// stop
	public void In_Stop()
	{
		// Only acts from PLAY; deactivating the object also halts its coroutines.
		if(mFsm.currentState != State.PLAY)
			return;

		if(mFsm.currentState == State.STOP)
			return;

		mFsm.ChangeState( State.STOP );

		StopAllCoroutines();

		gameObject.SetActive(false);
	}

	public SpriteRenderer stEffectOutline;

	IEnumerator Co_Play()
	{
		DominoObject curObj = null;

		while(true)
		{
			// Walks forward from the player's last played object, skipping Empty and passed
			// objects, and adds up the gaps between view positions until it reaches mParent or the
			// chain ends.
			curObj = gamePlayerInfo.lastPlayObject;

			// 비어있는 경우 다음 도미노 검색
			if(curObj.dominoType == DominoType.Empty)
				curObj = DominoUtil.SearchNotEmptyDominoObject(curObj);

			float sumDist = 0;
			int cnt = 0;

			while(true)
			{
				cnt = 0;
				// Cur
				if(curObj == null)
					break;

				Vector2 stPos = curObj.GetViewPosition();

				// Next
				curObj = curObj.DominoPack.NextPackOjbect;
				if(curObj == null)
					break;
		
				while(curObj != null && curObj.isPassed)
				{
					curObj = curObj.DominoPack.NextPackOjbect;
				}

				if(curObj == null)
					break;

				Vector2 edPos = curObj.GetViewPosition();

				sumDist += (stPos - edPos).magnitude;

				if(curObj == mParent)
					break;

				cnt++;
			}

			// The sum is clamped to 4: a sum of 2 gives alpha 0.5, eased to 0.25, so the scale is
			// Lerp(1.8, 1, 0.25) = 1.6; a sum of 0 gives scale 1 and ends the loop.
			sumDist = Mathf.Clamp(sumDist, 0, 4);


			float alpha = 1.0f - (sumDist / 4);
			alpha = DOVirtual.EasedValue(0, 1, alpha, Ease.InQuad);

			float targetScale = Mathf.Lerp(INTERVAL_DOMINO_MAX, 1f, alpha);
			mTnEffect.localScale = new Vector3(targetScale, targetScale, 1f);

			if(alpha >= 1f)
				break; 

			yield return null;
		}
	}

	Sequence mSeq;
	public Transform mTnEffect;

	public bool _debug;

	Tweener mTwnEffectOutLineHide;
	private bool mIsPlayEffectOutLIneHide;

	void EffectOutLineHide()
	{
		if(!mIsPlayEffectOutLIneHide)
		{
			mIsPlayEffectOutLIneHide = true;
			PUtil.KillTween(ref mTwnEffectOutLineHide);
			mTwnEffectOutLineHide = DOVirtual.Float(1f, 0f, 0.5f, OnChangedALpha_EffectOutLIne).SetEase(Ease.Linear);
		}
	}

	Tweener mTwnEffectOutLineShow;
	private bool mIsPlayEffectOutLIneShow;

	void EffectOutLineShow()
	{
		if(!mIsPlayEffectOutLIneShow)
		{
			mIsPlayEffectOutLIneShow = true;
			stEffectOutline.gameObject.SetActive(true);
			stEffectOutline.color = PUtil.ChangeAlpha(stEffectOutline.color, 0);

			PUtil.KillTween(ref mTwnEffectOutLineShow);
			mTwnEffectOutLineShow = DOVirtual.Float(0f, 1, 0.15f, OnChangedALpha_EffectOutLIne).SetEase(Ease.Linear);
		}
	}
	
	void OnChangedALpha_EffectOutLIne(float v)
	{
		stEffectOutline.color = PUtil.ChangeAlpha(stEffectOutline.color, v);
	}


}
