/*
	프리팹에서 != UI Control
	 - Start Position - transform.localPostion 이동
*/
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Moves target's localPosition from startPos to endPos after an optional delay. The tweens ignore
/// Time.timeScale and are kept in mTwn, so Stop or disabling cancels them.
/// </summary>
public class PAnimLocalMove2 : PAnim {
	public float delay;
	public Vector3 startPos;
	public Vector3 endPos;
	public Transform target;
	public float easeTime = 0.5f;
	public Ease ease = Ease.OutExpo;
	private Tween mTwn;

	public override float totalTime {
		get {
			return delay + easeTime;
		}
	}

	public override void Play() {
		KillTwn();
		if (delay > 0) {
			mTwn = DOVirtual.DelayedCall(delay,PlayAnimation).SetUpdate(true);
		} else {
			PlayAnimation();
		}
	}

	public override void FillTargetByCommonTarget(){
		var target = GetComponent<PAnim_CommonTarget>();
		if(target != null){
			this.target = target.target.transform;
		}
	}

	public override void FillDelayByCommonTarget(){
		var target = GetComponent<PAnim_CommonTarget>();
		if(target != null){
			this.delay = target.delay;
		}
	}

	void PlayAnimation(){
		// Snapping to startPos first makes every play start from the same point, even if a
		// previous move was cut off midway.
		target.localPosition = startPos;
		if(easeTime > 0){
			// SetRelative(false) treats endPos as an absolute local position, not an offset from
			// startPos.
			mTwn = target.DOLocalMove(endPos,easeTime).SetRelative(false).SetUpdate(true).SetEase(ease);
		} else {
			target.localPosition = endPos;
		}
	}

	void OnDisable(){
		Stop();
	}

	public override void Stop(){
		KillTwn();
	}

	private void KillTwn(){
		PUtil.KillTween(ref mTwn);
	}
}
