/*
 * Blinks every registered guide sprite in unison, using one looping tween that drives a shared
 * alpha. AddGuide applies the current alpha at once, so a new sprite joins in phase. Play and Stop
 * act only on a state change. Stop forgets all registered sprites, and each keeps whatever alpha
 * it last had.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class GuideBlinkIntegratedManagement : MonoBehaviour {
	public static GuideBlinkIntegratedManagement ins { get; private set; }

	State mState;
	enum State {
		STOP,
		PLAY
	}

	List<SpriteRenderer> mAllSprite = new List<SpriteRenderer>();
	Sequence mTwn;
	float mCurrentAlpha = 1;
	void Awake () {
		ins = this;
	}

	void OnDestroy () {
		if (ins == this) {
			ins = null;
		}
	}

	internal void AddGuide (SpriteRenderer st) {
		if (!mAllSprite.Contains (st)) {
			mAllSprite.Add (st);
		}
		ChangeAlpha (st);
	}

	internal void RevGuide (SpriteRenderer st) {
		if (mAllSprite.Contains (st)) {
			mAllSprite.Remove (st);
		}
	}

	internal void Stop () {
		if (mState != State.STOP) {
			mState = State.STOP;
			mAllSprite = new List<SpriteRenderer>();
			PUtil.KillTween (ref mTwn);

		}
	}
	internal void Play () {
		if (mState != State.PLAY) {
			mState = State.PLAY;
			PUtil.KillTween (ref mTwn);
			// Loops forever: fade in over 0.2 s, hold 0.3 s, fade out over 0.2 s, for a 0.7 s
			// cycle.
			mTwn = DOTween.Sequence ().SetLoops(-1);
			mTwn.Append(DOVirtual.Float(0, 1, 0.2f, OnChangedAlpha).SetEase(Ease.Linear));
			mTwn.AppendInterval (0.3f);
			mTwn.Append(DOVirtual.Float(1, 0, 0.2f, OnChangedAlpha).SetEase(Ease.Linear));
		}
	}

	internal int itemCount {
		get {
			return mAllSprite.Count;
		}
	}

	void OnChangedAlpha (float value) {
		mCurrentAlpha = value;

		for (int i = 0; i < mAllSprite.Count; i++) {
			ChangeAlpha (mAllSprite [i]);
		}
	}

	void ChangeAlpha (SpriteRenderer v)
	{
		v.color = PUtil.ChangeAlpha(v.color, mCurrentAlpha);
	}
}
