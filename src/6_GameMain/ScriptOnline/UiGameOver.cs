/*
 * Popup whose Awake publishes the instance to ins and lifts m_gameOver's render queue to five
 * above the panel's starting queue.
 */
using UnityEngine;

public class UiGameOver : UiPopup5
{
	public static UiGameOver ins { get; private set; }
	protected override void On_Awake()
	{
		base.On_Awake();
		ins = this;
		ChangeLayer();
	}

	protected override void On_Destroy()
	{
		base.On_Destroy();
		if (ins == this)
		{
			ins = null;
		}
	}

	void ChangeLayer()
	{
		// Example: a starting render queue of 3000 puts m_gameOver at 3005.
		OBTADOR.UtilRenderer.ChangeRenderQ(m_gameOver, m_panel.startingRenderQueue + 5, true);
	}

	public GameObject m_gameOver;
}
