/*
 * Holds PUiSuperBlind's blind for blindTime seconds on each Play, passing this object to BringIn
 * and later to DissMiss. mActiveBlind keeps those two calls paired, so repeated Play or Stop calls
 * never bring in or dismiss twice in a row.
 */
using UnityEngine;
using DG.Tweening;

public class PAnimUiBlind : PAnim {
	public float blindTime;
	private bool mActiveBlind;
	private Tween mTwn;

	public override void Play() {
		// A zero blindTime makes Play do nothing.
		if(blindTime == 0){
			return;
		}
		KillTwn();
		ShowBlind();
		mTwn = DOVirtual.DelayedCall(blindTime,OnFinish).SetUpdate(true);
	}

	void ShowBlind(){
		if (mActiveBlind == false) {
			mActiveBlind = true;
			PUiSuperBlind.ins.BringIn (gameObject);
		}
	}

	public override void FillTargetByCommonTarget(){
		
	}

	public override void FillDelayByCommonTarget(){
		
	}

	void OnDisable(){
		Stop();
	}

	public override void Stop(){
		KillTwn();
		HideBlind();
	}

	void HideBlind() {
		if (mActiveBlind) {
			mActiveBlind = false;
			PUiSuperBlind.ins.DissMiss (gameObject);
		}
	}

	void OnFinish(){
		HideBlind();
	}

	public override float totalTime {
		get {
			return blindTime;
		}
	}

	private void KillTwn(){
		PUtil.KillTween(ref mTwn);
	}
}
