/*
 * After an optional delay, calls Stop on every PAnim under target, inactive ones included, halting
 * their tweens. Its own totalTime is just the delay, since the action is instantaneous.
 */
using UnityEngine;
using DG.Tweening;

public class PAnimStop : PAnim {

	public float delay;
	public GameObject target;
	private Tween mTwn;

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
			mTwn = DOVirtual.DelayedCall(delay,OnAction).SetUpdate(true);
		} else {
			// With no delay the stop happens inside Play itself.
			OnAction();
		}
	}

	public override void FillTargetByCommonTarget(){
		var go = GetComponent<PAnim_CommonTarget>();
		if(go != null){
			this.target = go.target;
		}
	}

	public override void FillDelayByCommonTarget(){
		var go = GetComponent<PAnim_CommonTarget>();
		if(go != null){
			this.delay = go.delay;
		}
	}

	void OnAction(){
		var anims = target.GetComponentsInChildren<PAnim>(true);
		for (var i = 0; i < anims.Length; i++) {
			anims [i].Stop ();
		}
	}

	public override void Stop(){
		KillTwn();
	}

	private void KillTwn(){
		PUtil.KillTween(ref mTwn);
	}
}
