/*
 * Scales target from startSize toward endSize after an optional delay, with DOScale ignoring
 * Time.timeScale. startValueApplyType decides when the snap to startSize happens: Loop snaps on
 * every tweened play, Once only on the first, tracked by m_used.
 */
using UnityEngine;
using DG.Tweening;

public class PAnimLocalScale : PAnim {
	public float delay;
	public float easeTime = 0.5f;
	public Ease ease = Ease.Linear;
	public eStartValueApplyType startValueApplyType = eStartValueApplyType.Once;
	public Vector3 startSize = Vector3.zero;
	public Vector3 endSize = Vector3.one;
	public Transform target;

	private bool m_used = false;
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

	void PlayAnimation(){
		// A zero easeTime sets endSize directly and leaves m_used untouched.
		if(easeTime == 0){
			SetLocalScale(endSize);
		} else {
			KillTwn();
			// Example with startSize 0, endSize 1 and Once: the first play grows from 0 to 1; a
			// later play begins at the current scale, so if the first finished, nothing visibly
			// changes.
			if(startValueApplyType == eStartValueApplyType.Loop){
				SetLocalScale(startSize);
			} else if(startValueApplyType == eStartValueApplyType.Once && m_used == false){
				m_used = true;
				SetLocalScale(startSize);	
			}
			mTwn = target.DOScale(endSize,easeTime).SetUpdate(true).SetEase(ease);
		}
	}

	void SetLocalScale(Vector3 _size){
		target.localScale = _size;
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

	void OnChangedSize(float v){
		target.localScale = new Vector3(v,v,v);
	}

	public override void Stop(){
		KillTwn();
	}

	private void KillTwn(){
		PUtil.KillTween(ref mTwn);
	}
}
