/*
 * Each time the object is enabled, fades the sibling AnimatedAlpha from 0 to 1 over inTime. On
 * disable, the running tween is handed to PUtil.KillTween.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(AnimatedAlpha))]
public class NGUIAnimAlphaInOut : MonoBehaviour
{
	public bool autoStart = true; // 시작되자마자 애니메이션을 실행할 것인가?
	public bool outWithInactive = false; // Disable 상태일 때 알파로 화면애 보여주지 않는다.
	Tweener mTwn;
	public float inTime = 0.5f;
	public float outTime = 0.5f;
	public AnimatedAlpha mAnimAlpha;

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
		PUtil.KillTween(ref mTwn);
		// Alpha is set to 0 at once so the widget starts hidden even before the tween's first
		// update.
		ChangedAlpha(0);
		mTwn = DOVirtual.Float(0f, 1f, inTime, ChangedAlpha);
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
		PUtil.KillTween(ref mTwn);
	}
}
