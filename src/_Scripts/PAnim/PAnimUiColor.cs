/*
 * Fades a UIWidget's color from whatever it is when the fade starts to endColor, after an optional
 * delay. PlayAnimation stores the current color in mLastColor and drives a 0-to-1 tween whose
 * callback lerps between the two; the delayed call and the tween share mTwn for Stop and
 * OnDisable.
 */
using UnityEngine;
using DG.Tweening;
/*
	프리팹 != UI._Control
	- _Control.startColor 을 endColor 로 변경
*/
public class PAnimUiColor : PAnim
{
	public float delay;
	public float easeTime = 0.5f;
	public Ease ease = Ease.Linear;
	public Color endColor = Color.white;
	private Color mLastColor = Color.white;
	public UIWidget target;
	private Tween mTwn;

	public override float totalTime {
		get {
			return delay + easeTime;
		}
	}

	void OnDisable(){
		Stop();
	}

	public override void FillTargetByCommonTarget(){
		var target = GetComponent<PAnim_CommonTarget>();
		if(target != null && target.target != null){
			this.target = target.target.GetComponent<UIWidget>();
		}
	}

	public override void FillDelayByCommonTarget(){
		var target = GetComponent<PAnim_CommonTarget>();
		if(target != null){
			this.delay = target.delay;
		}
	}

	public override void Play() {
		KillTwn();
		if (delay > 0) {
			mTwn = DOVirtual.DelayedCall(delay, PlayAnimation).SetUpdate(true);
		} else {
			PlayAnimation();
		}
	}

	void PlayAnimation(){
		if(easeTime == 0){
			// A factor of 1 yields endColor no matter what mLastColor holds.
			OnChangedColor(1);
		} else {
			KillTwn();
			mLastColor = target.color;
			mTwn = DOVirtual.Float (0, 1, easeTime, OnChangedColor).SetUpdate(true).SetEase(ease);
		}
	}

	void OnChangedColor(float _t) {
		target.color = Color.Lerp (mLastColor, endColor, _t);
	}

	public override void Stop(){
		KillTwn();
	}
	private void KillTwn(){
		PUtil.KillTween(ref mTwn);
	}
}
