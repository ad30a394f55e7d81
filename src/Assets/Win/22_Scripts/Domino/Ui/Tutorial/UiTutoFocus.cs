using System.Collections;

using System.Collections.Generic;

using UnityEngine;
using DG.Tweening;


public class UiTutoFocus : MonoBehaviour
{
	//+++++++++++++++++++
	public Transform m_body;
	public PAnimRoot m_animRoot;
	public UIPanel m_panel;

	//===========================================
	public static UiTutoFocus ins { get; private set; }
	FSM m_fsm = new FSM();

	DG.Tweening.Tweener m_twn;

	Vector4 m_startMask;
	Vector4 m_endMask;
	// =========================================================================
	private void Awake()
	{
		ins = this;
		m_body.gameObject.SetActive(true);
		gameObject.SetActive(false);

		m_animRoot.Initlize();
	}

	private void OnDestroy()
	{
		if ( ins == this )
		{
			ins = null;
		}
	}

	// =========================================================================
	public void In_BringIn(Vector3 _pos, float _size)
	{
		if ( m_fsm.currentState != State.BRING_IN )
		{
			m_fsm.ChangeState(State.BRING_IN);
			gameObject.SetActive(true);

			m_animRoot.Play("BringIn");

			SetDefaultMask();

			Focus(_pos, _size);
		}
	}

	public void MoveFocus(Vector3 _pos, float _size)
	{
		m_endMask = MakeEndMaskValue(_pos, _size);
		OnFocusing(1f);
	}

	public void In_DissMiss()
	{
		if ( m_fsm.currentState != State.DISS_MISS )
		{
			m_fsm.ChangeState(State.DISS_MISS, Out_DissMiss);

			StartCoroutine(Co_DissMiss());
		}
	}

	IEnumerator Co_DissMiss()
	{
		m_animRoot.Play("DissMiss");
		yield return new WaitForSecondsRealtime(m_animRoot.GetLength("DissMiss"));

		gameObject.SetActive(false);
	}

	void Out_DissMiss()
	{
		StopAllCoroutines();
	}

	void SetDefaultMask()
	{
		Vector4 mask;

		mask.x = 0f;
		mask.y = 0f;
		mask.z = 8000;
		mask.w = 8000;

		m_panel.baseClipRegion = mask;
	}

	// =========================================================================
	void Focus(Vector3 pos, float _size)
	{
		PUtil.KillTween(ref m_twn);

		

		m_startMask = m_panel.baseClipRegion;

		m_endMask = MakeEndMaskValue(pos, _size);

		m_twn = DG.Tweening.DOVirtual.Float(0, 1f, 0.4f, OnFocusing).SetUpdate(true);
	}

	Vector4 MakeEndMaskValue(Vector3 _pos, float _size)
	{
		Vector3 screenPos = PUiCam.ins.cam.ViewportToWorldPoint(PGameCam.Ins.Cam.WorldToViewportPoint(_pos));
		
		Vector4 endMask = Vector4.zero;

		endMask.x = screenPos.x;
		endMask.y = screenPos.y;
		endMask.w = 1f;

		endMask = transform.worldToLocalMatrix * endMask;
		
		endMask.z = _size;
		endMask.w = _size;

		return endMask;
	}

	void OnFocusing(float _v)
	{
		Vector4 mask;

		mask.x = Mathf.Lerp(m_startMask.x, m_endMask.x, _v);
		mask.y = Mathf.Lerp(m_startMask.y, m_endMask.y, _v);
		mask.w = Mathf.Lerp(m_startMask.w, m_endMask.w, _v);
		mask.z = Mathf.Lerp(m_startMask.z, m_endMask.z, _v);

		m_panel.baseClipRegion = mask;
	}
}
