/*
 * Full-screen blind that forwards touches to onTouch and shows or hides only by alpha; the
 * GameObject itself stays active. The animated show restarts from 0 over 0.5 s and the hide takes
 * 0.2 s. Both are linear and ignore Time.timeScale.
 */
using DG.Tweening;
using UnityEngine;

public class PUiBackBlind : MonoBehaviour
{
	public System.Action onTouch;

	Tweener mTwn;
	public AnimatedAlpha mAnimAlpha;

	void Awake()
	{
	}


	// -----------------------------------------------------
	public void BtnTouch() // 화면 전체 적용
	{
		PUtil.Toss(onTouch);
	}

	public void ActiveWhite(bool _active)
	{
		if(_active) mAnimAlpha.alpha = 1f;
		else mAnimAlpha.alpha = 0f;
	}


	public void Active(bool active, bool _animation = true)
	{
		if(_animation)
		{
			if(active)
			{
				AlphaInAnimation();
			}
			else
			{
				AlphaOutAnimation();
			}
		}
		else
		{
			if(active)
			{
				mAnimAlpha.alpha = 1f;
			}
			else
			{
				mAnimAlpha.alpha = 0f;
			}
		}
	}

	void AlphaInAnimation()
	{
		PUtil.KillTween(ref mTwn);
		mAnimAlpha.alpha = 0f;
		mTwn = DOVirtual.Float(0f, 1f, 0.5f, OnChangedAlpha)
			.SetUpdate(true)
			.SetEase(Ease.Linear);
	}
	void AlphaOutAnimation()
	{
		PUtil.KillTween(ref mTwn);
		// Starts from 1 rather than the current alpha, so hiding during a fade-in first jumps to
		// full.
		mTwn = DOVirtual.Float(1f, 0f, 0.2f, OnChangedAlpha)
			.SetUpdate(true)
			.SetEase(Ease.Linear);
	}
	void OnChangedAlpha(float alpha)
	{
		mAnimAlpha.alpha = alpha;
	}

}
