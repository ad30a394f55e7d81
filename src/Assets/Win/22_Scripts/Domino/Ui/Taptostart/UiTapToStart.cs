/*
 * Full-screen tap target that holds a callback while shown. In_BringIn stores the callback and
 * activates the object, BtnClose hands it to PUtil.Toss, and In_DissMiss hides the object. A PFSM
 * added in Awake stops repeated calls in the same state from acting.
 */
using System;

using UnityEngine;

public class UiTapToStart : MonoBehaviour
{
	public static UiTapToStart Ins { get; private set; }

	PFSM mFsm;

	[Header("-수동입력-")]
	public UIPanel mPanel;
	public Transform mBody;
	public GameObject mTouch;

	Action mOnTouched;

	//=====================================================
	void Awake() {
		Ins = this;

		mFsm = gameObject.AddComponent<PFSM>();

		mBody.gameObject.SetActive(true);

		mTouch.SetActive(true);

		gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		if (Ins == this)
		{
			Ins = null;
		}

		mFsm.ForceOut();
	}

	//===========================================================
	public void In_BringIn(Action onTouched)
	{
		if (mFsm.currentState != State.BRING_IN)
		{
			// The callback is set only on entering BRING_IN, so a repeat call while shown keeps
			// the first callback.
			mOnTouched = onTouched;

			mFsm.ChangeState(State.BRING_IN);

			gameObject.SetActive(true);
		}
	}

	public void BtnClose()
	{
		PUtil.Toss(mOnTouched);
	}

	//===========================================================
	internal void In_DissMiss()
	{
		if (mFsm.currentState != State.DISS_MISS)
		{
			mFsm.ChangeState(State.DISS_MISS);
			gameObject.SetActive(false);
		}
	}
}
