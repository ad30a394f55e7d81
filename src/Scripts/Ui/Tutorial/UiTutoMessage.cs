/*
 * Tutorial message popup. If it is already active, a new message is swapped in by playing
 * Message_Out, changing the text and playing Message_In, with PUiSuperBlind brought in for this
 * object the whole time. Otherwise the text is set before the popup opens.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;

public class UiTutoMessage : UiPopup5
{
	public UILabel m_lbDesc;

	public static UiTutoMessage ins { get; private set; }
	// =========================================================================
	protected override void On_Awake()
	{
		base.On_Awake();
		ins = this;
	}

	protected override void On_Destroy()
	{
		base.On_Destroy();
		if ( ins == this )
		{
			ins = null;
		}
	}

	// =========================================================================
	public void In_BringIn( string _message)
	{
		if ( gameObject.activeSelf )
		{
			StartCoroutine(ChangeMessage(_message));
		}
		else
		{
			Update_Desc(_message);
			In_BringIn();
		}
	}

	IEnumerator ChangeMessage( string _message)
	{
		PUiSuperBlind.ins.BringIn(gameObject);

		m_animRoot.Play("Message_Out");
		// The text changes only after Message_Out has run its full length, counted in real time.
		yield return new WaitForSecondsRealtime(m_animRoot.GetLength("Message_Out"));

		Update_Desc(_message);

		m_animRoot.Play("Message_In");
		yield return new WaitForSecondsRealtime(m_animRoot.GetLength("Message_In"));

		PUiSuperBlind.ins.DissMiss(gameObject);
	}

	void Update_Desc( string _message)
	{
		m_lbDesc.text = _message;
	}


}
