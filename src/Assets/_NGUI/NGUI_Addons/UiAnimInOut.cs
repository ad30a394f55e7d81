/*
 * Coroutine show and hide for a popup. BringIn fades the panel alpha in and scales mTarget from
 * 0.7 to 1 with an overshooting ease in 0.25 s; DissMiss fades out and shrinks to 0.8 in 0.2 s.
 * Callers can yield on either to wait, since the coroutine ends when the scale tween's OnComplete
 * sets its flag.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

// widget, widget 양쪽을 대상으로 animation

public class UiAnimInOut : MonoBehaviour
{
	[Header("-수동연결-")]
	public Transform mTarget;
	public UIPanel mPnael;

	Tweener mTwn;
	Tweener mTwnAlpha;

	public void Initlize()
	{
		PUtil.KillTween(ref mTwn);
		PUtil.KillTween(ref mTwnAlpha);
		// Leaves the target at zero scale, invisible until BringIn sets 0.7.
		mTarget.localScale = Vector3.zero;
	}

	// bring in, dissmiss
	public IEnumerator BringIn()
	{
		PUtil.KillTween(ref mTwn);
		PUtil.KillTween(ref mTwnAlpha);

		bool complete = false;

		mTarget.localScale = new Vector3(0.7f, 0.7f, 1f);
		mPnael.alpha = 0f;
	
		mTwnAlpha = DOVirtual.Float(0f, 1f, 0.25f, OnChangedAlpha)
			.SetEase(Ease.Linear);
		
		mTwn = mTarget.DOScale(Vector3.one, 0.25f)
			.SetEase(Ease.OutBack)
			.OnComplete(() => {
				complete = true;
			});

		yield return new WaitUntil(() => complete);
	}
    void OnChangedAlpha(float alpha)
    {
		mPnael.alpha = alpha;
    }
    public IEnumerator DissMiss()
	{
		PUtil.KillTween(ref mTwn);
		PUtil.KillTween(ref mTwnAlpha);

		bool complete = false;

		mTwnAlpha = DOVirtual.Float(1f, 0f, 0.2f, OnChangedAlpha);
			
		mTwn = mTarget.DOScale(new Vector3(0.8f, 0.8f, 1), 0.2f)
			.SetEase(Ease.Linear)
			.OnComplete(() => {
				complete = true;
			});

		yield return new WaitUntil(() => complete);
	}
}
