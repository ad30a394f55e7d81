/*
 * Fades an AnimatedAlpha from whatever alpha it currently has to endAlpha, after an optional
 * delay, using tweens that ignore Time.timeScale. Play and PlayAnimation both store their tween in
 * mTwn, so Stop, OnDisable or a new Play cancels either the pending delay or the running fade.
 */
using UnityEngine;
using DG.Tweening;

public class PAnimUiAlpha : PAnim
{
	public float delay;
	public float easeTime = 0.5f;
	public Ease ease = Ease.Linear;
	public float endAlpha = 1;
	public AnimatedAlpha target;
	private Tween mTwn;

	public override float totalTime {
		get {
			return delay + easeTime;
		}
	}

	void OnDisable(){
		Stop();
	}

	public override void Play() {
		KillTwn();
		if (delay > 0) {
			mTwn = DOVirtual.DelayedCall(delay, PlayAnimation).SetUpdate(true);
		} else {
			PlayAnimation();
		}
	}

	void PlayAnimation() {
		// An easeTime of exactly zero skips tweening and sets endAlpha at once.
		if (easeTime == 0) {
			OnChangedAlpha(endAlpha);
		} else {
			KillTwn();
			mTwn = DOVirtual.Float(target.alpha, endAlpha, easeTime, OnChangedAlpha).SetUpdate(true).SetEase(ease);
		}
	}

	public override void FillTargetByCommonTarget(){
		var target = GetComponent<PAnim_CommonTarget>();
		if(target != null){
			this.target = target.target.GetComponent<AnimatedAlpha>();
		}
	}

	public override void FillDelayByCommonTarget(){
		var target = GetComponent<PAnim_CommonTarget>();
		if(target != null){
			this.delay = target.delay;
		}
	}

	void OnChangedAlpha(float v){
		target.alpha = v;
	}

	public override void Stop(){
		KillTwn();
	}

	private void KillTwn(){
		PUtil.KillTween(ref mTwn);
	}
}
