/*
 * Loops a pulse while enabled: the object scales uniformly from 0 to 1 over scaleTime at full
 * alpha, and over the last alphaTime seconds it fades to 0. When the scale tween completes, it
 * calls StartAnimation again, which resets both tweens and the alpha.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(AnimatedAlpha))]
public class NGUIAnimWaveAlpha : MonoBehaviour
{
	public AnimatedAlpha mAnimAlpha;
	public float scaleTime = 1;
	public float alphaTime = 0.3f;

	Tweener mTwnScale;
	Tween mTwnAlpha;

	void Reset()
	{
		mAnimAlpha = gameObject.GetComponent<AnimatedAlpha>();
	}
	
	// active
	void OnEnable()
	{
		StartAnimation();
	}
	void StartAnimation()
	{
		PUtil.KillTween(ref mTwnScale);
		PUtil.KillTween(ref mTwnAlpha);
		ChangedAlpha(1);
		ChangedScale(0);

		mTwnScale = DOVirtual.Float(0f, 1f, scaleTime, ChangedScale)
			.OnComplete(StartAnimation);
		// With the defaults 1 and 0.3, the fade starts at 0.7 s and ends together with the scale.
		mTwnAlpha = DOVirtual.DelayedCall(scaleTime - alphaTime, FadeOut, true);
	}

	void FadeOut()
	{
		// The delayed-call handle in mTwnAlpha is replaced, so StopAnimation reaches whichever
		// alpha phase is running.
		mTwnAlpha = DOVirtual.Float(1f, 0f, alphaTime, ChangedAlpha);
	}

	void ChangedScale(float v)
	{
		transform.localScale = new Vector3(v, v, v);
	}

	void ChangedAlpha(float value)
	{
		mAnimAlpha.alpha = value;
	}
	
	
	// inactive
	void OnDisable()
	{
		StopAnimation();
	}
	void StopAnimation()
	{
		PUtil.KillTween(ref mTwnScale);
		PUtil.KillTween(ref mTwnAlpha);
	}
}
