/*
 * Plays one message: an error sound, a zoom-in of the text, a 2 second hold, then a 0.5 second
 * fade. After the fade the item deactivates and hands itself back through the stored callback.
 * LayerDown slides it one slot when a newer message arrives. Every tween uses SetUpdate(true), so
 * it keeps running while Time.timeScale is 0.
 */
using System;
using DG.Tweening;
using UnityEngine;


public class UiSystemMessageItem : MonoBehaviour
{
	private Transform mTn;
	[Header("오디오")]
	public AudioClip clipError;
	[Header("라벨")]
	public UILabel lbText;
	public Transform tnText;
	public AnimatedAlpha animAlpha;
	Sequence mTwn;
	eState mState;
	Action<UiSystemMessageItem> mOnFinish;

	int mShowLayer = 1;
	public float LayerPositionFactor = 50f;
	Tweener mTwnLayerMove;
	//===========================================================

	enum eState
	{
		Show,
		Hide,
	}
	//===========================================================
	void Awake()
	{
		mTn = transform;
	}

	public void HideNowNormal()
	{
		Hide(0.5f);
	}

	public void HideNow()
	{
		Hide(0.2f);
	}
	
	public void Hide(float _time)
	{
		// The state check makes Hide take effect once per show, so a HideNow that arrives during
		// the normal fade is ignored.
		if (mState == eState.Show)
		{
			mState = eState.Hide;

			// Killing tweens ===================
			PUtil.KillTween(ref mTwn);

			// Process ==========================
			mTwn = DOTween.Sequence();

			// Fade ================================
			mTwn.Insert(0f, DOVirtual.Float(1f, 0f, _time, LabelAlpha).SetEase(Ease.Linear).SetUpdate(true));

			// Set tween ========================
			mTwn.SetUpdate(true);
			mTwn.OnComplete(Finish);
		}
	}

	public void ShowMessage(string _msg, int _layer, Action<UiSystemMessageItem> _onFinish)
	{
		gameObject.SetActive(true);
		
		PSoundManager.ins.PlayOneShot(clipError);

		mOnFinish = _onFinish;

		mState = eState.Show;

		lbText.text = _msg;
		animAlpha.alpha = 1f;
		mShowLayer = _layer;
		mTn.localPosition = LayerToPosition();
		// To DOZoom
		tnText.localPosition = Vector3.zero;
		tnText.localScale = Vector3.zero;

		PUtil.KillTween(ref mTwn);

		// Process ==========================
		mTwn = DOTween.Sequence();

		// Zoom in =============================
		mTwn.Insert(0f, tnText.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).SetUpdate(true));

		// Wait ================================
		mTwn.AppendInterval(2f);

		// Set tween ========================
		mTwn.SetUpdate(true);
		mTwn.OnComplete(HideNowNormal);
	}

	private Vector3 LayerToPosition()
	{
		// Lower layer numbers sit higher. With the default factor of 50, layer 0 is at y 0, and
		// after one LayerDown it is layer -1 at y +50.
		return new Vector3(0f, mShowLayer * -LayerPositionFactor, 0f);
	}


	void LabelAlpha(float _v)
	{
		animAlpha.alpha = _v;
	}

	public void LayerDown()
	{
		mShowLayer--;


		PUtil.KillTween(ref mTwnLayerMove);


		mTwnLayerMove = mTn.DOLocalMove(LayerToPosition(), 0.1f)
					.SetEase(Ease.Linear)
					.SetUpdate(true);
	}


	void Finish()
	{
		PUtil.KillTween(ref mTwn);
		// The layer move is killed too, so a pooled item does not keep sliding after it is
		// released.
		PUtil.KillTween(ref mTwnLayerMove);

		gameObject.SetActive(false);
		mOnFinish(this);
	}
}
