/*
 * Flashes the child sprite over the camera on a hit. Its alpha ramps from 0 to 1 in 0.15 s, then
 * back to 0 in 0.15 s, and then its object is deactivated.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 피격시 메인카메라에 붉게 번쩍하는 효과를 주기 위한 클래스
/// </summary>
public class DamagedCameraEffect : MonoBehaviour {

	public static DamagedCameraEffect ins { get; private set; }

	SpriteRenderer mySpriteRenderer;
	GameObject goEffect;
	Tweener mTwn;

	private void Awake() {
		ins = this;
		// Passing true finds the sprite even while its object is inactive.
		mySpriteRenderer = GetComponentInChildren<SpriteRenderer>(true);
		goEffect = mySpriteRenderer.gameObject;
		goEffect.SetActive(false);
	}

	private void OnDestroy() {
		if(ins == this ) {
			ins = null;
		}
	}

	public void Flash() {
		// A new hit kills the running fade and restarts from zero. FadeOut also stores its tween
		// in mTwn, so this stops the second half too.
		PUtil.KillTween(ref mTwn);
		goEffect.SetActive(true);
		mySpriteRenderer.color = PUtil.ChangeAlpha(mySpriteRenderer.color, 0f);
		mTwn = DOVirtual.Float(0f, 1f, 0.15f, alert => OnChangedAlpha(alert) ).SetEase(Ease.Linear).OnComplete(()=>FadeOut());
	}

	void FadeOut() {
		mTwn = DOVirtual.Float(1f, 0f, 0.15f, alert =>OnChangedAlpha(alert) ).SetEase(Ease.Linear).OnComplete(()=>FinishFlash());
	}

	void OnChangedAlpha(float a) {
		mySpriteRenderer.color = PUtil.ChangeAlpha(mySpriteRenderer.color, a);
	}

	void FinishFlash() {
		goEffect.SetActive(false);
	}

}
