/*
 * Blends depth of field and vignette on the camera's post-processing in over one second, through a
 * static instance. Awake caches the behaviour and disables it. In_Blind resets the effect to zero
 * strength, enables it and tweens the strength from 0 to 1.
 */
using UnityEngine;
using UnityEngine.PostProcessing;
using DG.Tweening;

/// <summary>
/// 카메라 플레이시 카메라 효과를 주기 위한 용도.
/// </summary>
public class CameraImageEffect : MonoBehaviour {

	public static CameraImageEffect ins { get; private set; }

	public PostProcessingBehaviour postProcessing;

	Tween mTwn;

	private void Awake() {
		ins = this;
		FindPostProcessing();
		
		// 초기화에 대비하여 무조건 비활성을 시켜준다.
		postProcessing.enabled = false;
	}

	private void OnDestroy() {
		if( ins == this ) {
			ins = null;
		}
	}

	internal void In_Blind() {
		// 처음 시점은 무조건 비활성이었다가 시작한다.
		
		PUtil.KillTween(ref mTwn);
		ChangeFocalLength( 0f );
		postProcessing.enabled = true;

		// SetUpdate(true) runs on unscaled time, so the blend still plays when timeScale is 0.
		mTwn = DOVirtual.Float(0f, 1f, 1f, alert => ChangeFocalLength(alert) ).SetEase(Ease.Linear).SetUpdate(true);
	}

	

	#region ImageEffectFocalLength

	/// <summary>
	/// Settings are structs, so each is copied, edited and assigned back, or the change is lost. At
	/// _v 0.5 the focal length is 50 and the vignette intensity is 0.165.
	/// </summary>
	void ChangeFocalLength( float _v ) {
		DepthOfFieldModel.Settings setting = postProcessing.profile.depthOfField.settings;
		setting.focalLength = Mathf.Lerp( 0f, 100f, _v );
		postProcessing.profile.depthOfField.settings = setting;

		VignetteModel.Settings v = postProcessing.profile.vignette.settings;
		v.intensity = Mathf.Lerp( 0f, 0.33f, _v );
		postProcessing.profile.vignette.settings = v;
	}

	void FindPostProcessing() {
		if( postProcessing == null ) {
			postProcessing = GetComponent<PostProcessingBehaviour>();
		}
	}

	#endregion

}
