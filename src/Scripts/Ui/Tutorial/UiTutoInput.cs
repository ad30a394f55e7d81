/*
 * Invisible tutorial input layer whose buttons set flags that other code polls. Start_Check_Touch
 * and Start_Check_Pressing each clear their flag and show the layer, and IsTouched and IsPressing
 * read the flags. Hide only deactivates the layer, so the flags keep their values until the next
 * Start call.
 */
using UnityEngine;

public class UiTutoInput : MonoBehaviour
{
	public Transform m_body;

	public static UiTutoInput ins { get; private set; }

	bool m_isTouched;
	bool m_isPressing;
	//======================================
	private void Awake()
	{
		ins = this;
		m_body.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}

	private void OnDestroy()
	{
		if ( ins == this )
		{
			ins = null;
		}
	}
	// =======================================
	public void Start_Check_Touch()
	{
		m_isTouched = false;
		gameObject.SetActive(true);
	}

	public void Start_Check_Pressing()
	{
		m_isPressing = false;
		gameObject.SetActive(true);
	}
	// =======================================
	public bool IsTouched()
	{
		return m_isTouched;
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void Btn_Click()
	{
		m_isTouched = true;
	}
	// =======================================
	public bool IsPressing()
	{
		return m_isPressing;
	}

	public void Btn_OnPressing()
	{
		m_isPressing = true;
	}

	public void Btn_OnRelease()
	{
		m_isPressing = false;
	}
}
