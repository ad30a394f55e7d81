/*
 * Runs a full-screen fade blind for scene changes. Ready creates one instance under the UI root,
 * adds a PFSM and hides it. In_BringIn fades the alpha from 0 to 1 over 0.5 seconds, or sets it at
 * once, then hands the stored callback to PUtil.Toss. DissMiss fades the alpha back to 0 over 0.5
 * seconds, deactivates the object and hands its callback over the same way. Both paths share the
 * single tween in mTwnAlpha, which is killed before each new fade.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class UiSceneBlind : MonoBehaviour
{
	public static UiSceneBlind ins { get; private set; }

	#region ----- variable -----
	/// <summary>
	/// Added by Initlize_, so an instance needs Ready before it is used.
	/// </summary>
	private PFSM mFsm;

	[Header("-수동연결-")]
	public Transform			mBody;
	public AnimatedAlpha		mAnimAlpha;

	/// <summary>
	/// Callbacks stored per call. A later call replaces them, so only the most recent caller's
	/// callback is handed on.
	/// </summary>
	private Action				mOnBringInFinish;
	private Action				mOnDissMissFinish;

	/// <summary>
	/// The one running alpha tween, shared by fade-in and fade-out.
	/// </summary>
	private Tweener				mTwnAlpha;
	#endregion

	#region ----- method protected -----

	private void OnDestroy()
	{
		if(ins == this)
			ins = null;



		mFsm.ForceOut();
	}

	public static void Ready()
	{
		if(ins == null)
		{
			// The instance is created and initialised only when none exists, so calling Ready
			// again is harmless.
			ins = Instantiate(Resources.Load<GameObject>("PUi/UiSceneBlind"), PUiRoot.Ins.Transform).GetComponent<UiSceneBlind>();
			ins.Initlize_();
		}
	}

	private void Initlize_()
	{
		// The state machine is added at runtime here, not in Awake.
		mFsm = gameObject.AddComponent<PFSM>();

		mBody.gameObject.SetActive( true );
		// The blind starts inactive with its body enabled, so activating it later shows the body.
		gameObject.SetActive(false);

	}
	#endregion


	#region ----- method public -----
	public void In_BringIn(bool immediately, Action onFinish = null)
	{
		// Bringing in is accepted from the initial state, while fading in, or while fading out,
		// which restarts the fade. Other states leave the call ignored.
		switch(mFsm.currentState)
		{
			case State.NULL:
			case State.BRING_IN:
			case State.DISS_MISS:
				// Out_BringIn is handed to the state machine with the new state.
				mFsm.ChangeState( State.BRING_IN, Out_BringIn );

				// The object is activated before the fade starts, so a blind that a dismissal had
				// hidden becomes visible again.
				gameObject.SetActive(true);
				mOnBringInFinish = onFinish;
				Co_BringIn(immediately);
				break;
		}
	}

	public void DissMiss(Action onFinish = null)
	{
        // Dismissing only works after a bring-in; calls in any other state return without storing
        // onFinish.
        if(mFsm.currentState != State.BRING_IN)
            return;


        mFsm.ChangeState(State.DISS_MISS, Out_DissMiss);
        /// 끝나면 callback Call.
        mOnDissMissFinish = onFinish;
        Co_DissMiss();
	}
	#endregion
    

    private void Co_BringIn(bool immediately)
    {
		PUtil.KillTween(ref mTwnAlpha);


		// With immediately true, the alpha jumps to 1 and the callback is handed over in the same
		// call. Otherwise it is handed over when the tween completes.
		if(immediately)
		{
			mAnimAlpha.alpha = 1f;
			PUtil.Toss(mOnBringInFinish);
		}
		else
		{
			PlayAnim_BringIn();
		}
	}

	private void Out_BringIn()
	{
		PUtil.KillTween(ref mTwnAlpha);
	}

	private void Out_DissMiss()
	{
		PUtil.KillTween(ref mTwnAlpha);
	}

	private void Co_DissMiss()
	{
		PUtil.KillTween(ref mTwnAlpha);
		PlayAnim_DissMiss();
	}

	/// <summary>
	/// On Animation Comleted CallBack
	/// </summary>
	private void PlayAnim_BringIn()
	{
		// DOTween
		PUtil.KillTween(ref mTwnAlpha);


		// Play Animation
		OnChageAlpha(0f);
		// Fades from 0 to 1 over 0.5 seconds; OnChageAlpha writes every step to the alpha.
		mTwnAlpha = DOVirtual.Float(0f, 1f, 0.5f, OnChageAlpha)
		.OnComplete(()=>
		{
			PUtil.Toss(mOnBringInFinish);
		});
	}

	/// <summary>
	/// On End Animation Complete CallBack
	/// </summary>
	private void PlayAnim_DissMiss()
    {
		// DOTween
		PUtil.KillTween(ref mTwnAlpha);


		// Play Animation
		mTwnAlpha = DOVirtual.Float(1f, 0f, 0.5f, OnChageAlpha)
					.OnComplete(()=>
					{
						// The blind is deactivated when the fade-out ends, before the dismiss
						// callback is handed over.
						gameObject.SetActive(false);
						PUtil.Toss(mOnDissMissFinish);
					});
	}

	private void OnChageAlpha(float alpha)
	{
		// The single setter used by every tween step and by the immediate case.
		mAnimAlpha.alpha = alpha;
	}
}
