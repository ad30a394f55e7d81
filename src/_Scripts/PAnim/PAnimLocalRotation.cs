/*
 * Rotates target about its local Z axis to endRotation degrees after an optional delay.
 * PlayAnimation captures the current rotation and the goal as quaternions, then drives a 0-to-1
 * tween whose callback blends between them, so each tweened play starts from wherever the target
 * is at that moment.
 */
using UnityEngine;
using DG.Tweening;

public class PAnimLocalRotation : PAnim {
	public float delay;
	public float endRotation;
	public Transform target = null;
	public float easeTime = 0.5f;
	public Ease ease = Ease.OutQuad;

	private Quaternion mStartQ;
	private Quaternion mEndQ;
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

	void PlayAnimation(){
		if(easeTime > 0){
			mStartQ = target.localRotation;
			mEndQ = Quaternion.Euler(0,0,endRotation);
			// The tweened value is a blend factor: for a start of 0 degrees and endRotation 90, a
			// value of 0.5 gives 45 degrees.
			mTwn = DOVirtual.Float (0, 1, easeTime, OnChagedRotation).SetUpdate(true).SetEase(ease);
		} else {
			target.localRotation = Quaternion.Euler(0,0,endRotation);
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

	void OnChagedRotation(float _r) {
		target.localRotation = Quaternion.Lerp (mStartQ, mEndQ, _r);
	}

	public override void Stop(){
		KillTwn();
	}
	void OnDisable(){
		Stop();
	}
	private void KillTwn(){
		PUtil.KillTween(ref mTwn);
	}
}
