/*
 * Tutorial hand that is shown at a given local position and plays a touch or release animation
 * trigger. Awake sets the hand's render queue to the panel's starting queue plus 5, so 3000
 * becomes 3005, and then hides the root.
 */
using UnityEngine;

public class UiTutoTouch : MonoBehaviour
{
	public Transform m_body;
	public UIPanel m_panel;
	public GameObject m_tutoHand;
	public Animator m_anim;

	public static UiTutoTouch ins { get; private set; }
	// =========================================================================
	private void Awake()
	{
		ins = this;
		m_body.gameObject.SetActive(true);

		OBTADOR.UtilRenderer.ChangeRenderQ(m_tutoHand, m_panel.startingRenderQueue + 5, true);
		gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		if ( ins == this )
		{
			ins = null;
		}
	}

	public void In_BringIn(Vector3 _gamePos, bool _isRelease)
	{
		gameObject.SetActive(true);

		transform.localPosition = _gamePos;

		if ( _isRelease )
		{
			m_anim.SetTrigger("release");
		}
		else
		{
			m_anim.SetTrigger("touch");
		}
	}

	public void In_DissMiss()
	{
		gameObject.SetActive(false);
	}
}
