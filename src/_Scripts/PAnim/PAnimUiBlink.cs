/*
 * Blinks an AnimatedAlpha by fading to endAlpha and back to startAlpha, each leg lasting easeTime,
 * in an endless chain started after an optional delay. Each leg's OnComplete starts the other and
 * stores it in mTwn, so Stop or disabling kills the leg currently running and ends the loop.
 */
using UnityEngine;
using DG.Tweening;

public class PAnimUiBlink : PAnim
{
	public float delay;
	public float easeTime = 0.5f;
	public Ease ease = Ease.Linear;
	public eStartValueApplyType startValueApplyType = eStartValueApplyType.Once;
	public float startAlpha;
	public float endAlpha = 1;
	private bool m_used = false;
	public AnimatedAlpha target;
	private Tween mTwn;

	/// <summary>
	/// Only the delay counts, because the blink never ends by itself.
	/// </summary>
	public override float totalTime {
		get {
			return delay;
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
		// A zero easeTime sets endAlpha once and starts no loop.
		if (easeTime == 0) {
			OnChangedAlpha(endAlpha);
		} else {
			KillTwn();
			if(startValueApplyType == eStartValueApplyType.Loop){
				OnChangedAlpha(startAlpha);
			} else if(startValueApplyType == eStartValueApplyType.Once && m_used == false){
				m_used = true;
				OnChangedAlpha(startAlpha);	
			}
			// Example: startAlpha 0, endAlpha 1 and easeTime 0.5 give one full blink per second.
			mTwn = DOVirtual.Float(target.alpha, endAlpha, easeTime, OnChangedAlpha).SetUpdate(true).SetEase(ease)
				.OnComplete(PlayAnimation2);
		}
	}

	void PlayAnimation2(){
		mTwn = DOVirtual.Float(target.alpha, startAlpha, easeTime, OnChangedAlpha).SetUpdate(true).SetEase(ease)
			.OnComplete(PlayAnimation);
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
