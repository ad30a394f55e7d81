/*
 * Lazily created singleton under PCore that plays UI sounds through PSoundManager and registers
 * back-key callbacks with PBackKey. It also maps game-world points into UI-world space and creates
 * or toggles back and front blinds under a given parent. Ready loads the blind prefabs and the
 * click and window clips. The blind methods instantiate those cached prefabs, so Ready must run
 * first. Blinds are looked up per parent including inactive children, so each parent reuses its
 * first instance.
 */
using System;
using UnityEngine;
using DG.Tweening;


public class PUi : MonoBehaviour
{
	static PUi mIns;
	public static PUi ins { get{return mIns;} }
	AudioClip _audioClick;
	AudioClip _audioMenuOpen;
	AudioClip _audioMenuClose;
	/// <summary>
	/// Only the first call creates the object; later calls return the cached instance. Reading
	/// PCore.ins creates PCore if needed.
	/// </summary>
	public static PUi Ready()
	{
		if(mIns == null)
		{
			var go = new GameObject("PUi");
			go.transform.SetParent(PCore.ins.transform);
			mIns = go.AddComponent<PUi>();
			Initlize_();
			mIns.LoadClickSound();
		}
		return mIns;
	}
	void OnDestroy()
	{
		if(mIns == this)mIns = null;
	}

	void LoadClickSound()
	{
		_audioClick = Resources.Load<AudioClip>("audio_ui/click");
		_audioMenuClose = Resources.Load<AudioClip>("audio_ui/window_close");
		// Open and close share the window_close clip.
		_audioMenuOpen = _audioMenuClose;
	}

	public void PlayAudioClick()
	{
		PSoundManager.ins.PlayUiSound(_audioClick);
	}
	public void PlayAudioClick(AudioClip _clip)
	{
		PSoundManager.ins.PlayUiSound(_clip);
	}
	//화면 교체
	public void PlayAudioUiOpen()
	{
		PSoundManager.ins.PlayUiSound(_audioMenuOpen);
	}
	public void PlayAudioUiClose()
	{
		PSoundManager.ins.PlayUiSound(_audioMenuClose);
	}



	//상시 uis
	public void BackKeyOn(int _depth, Action on)
	{
		PBackKey.Ins.AddOnClose(_depth,on);
	}
	public void BackKeyOff(Action on)
	{
		if(PBackKey.Ins != null)
			PBackKey.Ins.RemoveOnClose(on);

	}

	static GameObject mResBackBlind;
	static GameObject mResFrontBlind;
	public static void Initlize_()
	{
		if(mResBackBlind == null)mResBackBlind = Resources.Load<GameObject>("PUi/BackBlind");
		if(mResFrontBlind == null)mResFrontBlind = Resources.Load<GameObject>("PUi/FrontBlind");
	}

	public static Vector3 GameWorldToUiWorld(Vector3 gameWorld)
	{
		// Goes from the game camera to screen pixels, then back out through the UI camera. The
		// screen z, which is the distance from the game camera, is reused as the distance in front
		// of the UI camera.
		return PUiCam.ins.cam.ScreenToWorldPoint(PGameCam.Ins.Cam.WorldToScreenPoint(gameWorld));
	}

	//back blind
	public void BackBlindOn(Transform parent, Action onTouch, bool _animation = true)
	{
		var blind = parent.GetComponentInChildren<PUiBackBlind>(true);

		// 1단계 back blind가 없다면 생성.
		if(blind == null)
		{
			blind = Instantiate(mResBackBlind).GetComponent<PUiBackBlind>();
			PUtil.InitTransform(blind.transform, parent);
		}

		blind.onTouch = onTouch;
		blind.Active(true, _animation);
	}
	public void BackBlindOff(Transform parent, bool _animation = true)
	{
		var blind = parent.GetComponentInChildren<PUiBackBlind>(true);
		if(blind == null)
			return;

		blind.onTouch = null;
		if(blind != null)	
			blind.Active(false, _animation);
	}

	public void FrontBlindOn(int _depth, Transform parent)
	{
		var blind = parent.GetComponentInChildren<PUiFrontBlind>(true);

		// 1단계 front blind가 없다면 생성.
		if(blind == null)
		{
			blind = Instantiate(mResFrontBlind).GetComponent<PUiFrontBlind>();
			PUtil.InitTransform(blind.transform, parent);
		}

		if(blind != null)
			blind.Active(_depth);
	}
	public void FrontBlindOff(Transform parent)
	{
		var blind = parent.GetComponentInChildren<PUiFrontBlind>(true);
		if(blind == null)
			return;
		blind.InActive();
	}


}
