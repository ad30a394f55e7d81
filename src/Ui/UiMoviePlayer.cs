/*
 * Popup registered as the static ins while alive and dismissed through its close button.
 */
using UnityEngine;

public class UiMoviePlayer : UiPopup
{
	public static UiMoviePlayer ins { get; private set; }

	protected override void On_Awake()
	{
		base.On_Awake();
		ins = this;
	}
	protected override void On_Destroy()
	{
		base.On_Destroy();
		if (ins == this)
		{
			ins = null;
		}
	}
    public void BtnClose()
    {
        In_DissMiss();
    }
}
