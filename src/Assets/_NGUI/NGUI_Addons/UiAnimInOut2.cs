/*
 * UiAnim defines a show and hide contract with durations. UiAnimInOut2 shows by popping the
 * UiPopup body from 0.9 to 1 scale with an elastic ease over 0.5 s, ignoring Time.timeScale, and
 * reports a zero hide time.
 */
using DG.Tweening;
using UnityEngine;


public abstract class UiAnim : MonoBehaviour
{
	public abstract void BringIn();
	public abstract float BringInTime { get; }
	public abstract void DissMiss();
	public abstract float DissMissTime { get; }
}

public class UiAnimInOut2 : UiAnim
{
	public UiPopup mUiBase;
	const float BRING_IN_TIME = 0.5f;
	const float DISSMISS_TIME = 0f;
	/// <summary>
	/// Looks for UiPopup on this object first, then on the parent, and caches whichever is found.
	/// </summary>
	public UiPopup UiBase{
		get{
			if(mUiBase == null)
				mUiBase = gameObject.GetComponent<UiPopup>();
			
			if(mUiBase == null)
				mUiBase = transform.parent.GetComponent<UiPopup>();

			return mUiBase;
		}
	}

	Tweener mTwn;

	public override void BringIn()
	{	
		PUtil.KillTween(ref mTwn);

		UiBase.Body.localScale = new Vector3(0.9f, 0.9f, 1f);
		mTwn = UiBase.Body.DOScale(Vector3.one, BRING_IN_TIME)
			.SetUpdate(true)
			.SetEase(Ease.OutElastic);
	}

	public override void DissMiss()
	{
		PUtil.KillTween(ref mTwn);
	}

	public override float DissMissTime { get{ return DISSMISS_TIME; }}
	public override float BringInTime { get{ return BRING_IN_TIME; }}
}
