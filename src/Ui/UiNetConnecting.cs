/*
 * Shared connecting indicator that stays up while any caller holds it. Each BringIn records the
 * caller as a key, and DissMiss removes that key. The fade-out starts only when no keys remain.
 * Ready creates the single instance from Resources on first use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiNetConnecting : MonoBehaviour
{
	public static UiNetConnecting ins { get; private set; }
	//----------------------------------------
	public UIPanel mPanel;
	public Transform mBody;
	public PAnimRoot animRoot;
	//-----------------------------------------
	private void Initlize_()
	{
		mBody.gameObject.SetActive(true);
		this.animRoot.Initlize();
		gameObject.SetActive(false);
	}
	//----------------------------------------
	public static void Ready()
	{
		if (ins == null)
		{
			ins = Instantiate(Resources.Load<GameObject>("PUi/UiNetConnecting"), PUiRoot.Ins.Transform).GetComponent<UiNetConnecting>();
			ins.Initlize_();
		}
	}
	private void OnDestroy()
	{
		if (ins == this)
		{
			ins = null;
		}
	}
	//---------------------------------------------	
	public void BringIn(MonoBehaviour _go)
	{
		if (this.mFsm.currentState != State.BRING_IN)
		{
			this.mFsm.ChangeState(State.BRING_IN);

			// Showing from hidden first plays Default so BringIn starts from a reset pose. If the
			// indicator is still visible mid-fade, it goes straight into BringIn.
			if (!gameObject.activeSelf)
			{
				gameObject.SetActive(true);
				animRoot.Play("Default");
			}

			this.animRoot.Play("BringIn");
		}

		// The key is recorded even when the indicator is already shown. So with callers A and B
		// holding it, A's DissMiss leaves it up and only B's hides it.
		AddKey(_go);
	}
	//---------------------------------------------
	public void DissMiss(MonoBehaviour _go)
	{
		RevKey(_go);

		if (KeyCount() <= 0)
		{
			if (this.mFsm.currentState != State.DISS_MISS)
			{
				this.mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
				StartCoroutine(Co_DissMiss());
			}
		}
	}
	private IEnumerator Co_DissMiss()
	{
		this.animRoot.Play("DissMiss");
		yield return new WaitForSecondsRealtime(this.animRoot.GetLength("DissMiss"));
		gameObject.SetActive(false);
	}
	//---------------------------------------------	
	//---------------------------------------------	
	private FSM mFsm = new FSM();
	//---------------------------------------------	
	private List<MonoBehaviour> mKeys = new List<MonoBehaviour>();
	//---------------------------------------------	
	public bool IsOnwer(MonoBehaviour _onwer)
	{
		return mKeys.Contains(_onwer);
	}

	private int KeyCount()
	{
		return mKeys.Count;
	}
	private void AddKey(MonoBehaviour _go)
	{
		if (!mKeys.Contains(_go))
		{
			mKeys.Add(_go);
		}
	}

	private void RevKey(MonoBehaviour _go)
	{
		if (mKeys.Contains(_go))
		{
			mKeys.Remove(_go);
		}
	}
}
