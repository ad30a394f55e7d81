/*
 * Overlay that shows one text message. In_BringIn activates it and sets the label, and In_DissMiss
 * deactivates it. Awake leaves the body active but hides the root until first use.
 */
using UnityEngine;


public class UiTitleProcessing : MonoBehaviour
{
	public Transform m_body;
	public UILabel m_lbMessage;

	public static UiTitleProcessing ins { get; private set; }
	// ================================================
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
	// ================================================
	public void In_BringIn(string _message)
	{
		gameObject.SetActive(true);
		m_lbMessage.text = _message;
	}

	public void In_DissMiss()
	{
		gameObject.SetActive(false);
	}


}
