/*
 * A shared blind that is loaded lazily and tracks owners. It stays visible while at least one
 * owner holds it. The first owner registers an empty back-key callback at the panel depth, and the
 * last owner to leave removes it and hides the blind.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiGameBlind : MonoBehaviour{
	/// <summary>
	/// Each MonoBehaviour appears at most once; the visibility changes only on the 0→1 and 1→0
	/// transitions.
	/// </summary>
	List<MonoBehaviour> mOnwers = new List<MonoBehaviour>();
	public GameObject m_blind;
	public UIPanel m_panel;
	public static UiGameBlind ins { get; private set; }
	void Intilize()
	{
		m_blind.SetActive(true);
		// The instance starts hidden, with its blind child already on, ready for In_BringIn.
		this.gameObject.SetActive(false);
	}
	public static void Ready()
	{
		if (ins == null)
		{
			// Loaded from Resources under PUiRoot, and only while no instance exists.
			ins = Instantiate(Resources.Load<GameObject>("Ui/UiGameBlind"), PUiRoot.Ins.transform).GetComponent<UiGameBlind>();
			ins.Intilize();
		}
	}

	void OnDestroy()
	{
		if (ins == this)
		{
			ins = null;
		}
	}
	public void In_BringIn(MonoBehaviour _script)
	{
		if (mOnwers.Contains(_script) == false)
		{
			mOnwers.Add(_script);
		}
		// A second owner finds a count of 2, so the callback is not registered twice.
		if (mOnwers.Count == 1)
		{
			PBackKey.Ins.AddOnClose(m_panel.depth, Dumi);
			gameObject.SetActive(true);
		}
	}

	void Dumi()
	{

	}

	public void In_DissMiss(MonoBehaviour _script)
	{
		if(mOnwers.Contains(_script))
		{
			mOnwers.Remove(_script);
		}
		if (mOnwers.Count == 0)
		{
			PBackKey.Ins.RemoveOnClose(Dumi);
			gameObject.SetActive(false);
		}
	}
}
