/*
 * Touch-to-skip prompt that blinks its text while shown and forwards taps to
 * GameCanvasViewer.ins.Skip. Showing and hiding are gated by the FSM state, and each state change
 * registers a handler that stops the blink tween.
 */
using UnityEngine;


public class UiTouchToSkip : MonoBehaviour
{
	public Transform body;
	public SimpleAnim_TextBlink animTextBlink;

	public static UiTouchToSkip ins { get; private set; }
	FSM mFsm = new FSM();
	//=========================================================
	private void Awake()
	{
		ins = this;
		body.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}

	private void OnDestroy()
	{
		if ( ins == this )
		{
			ins = null;
		}
	}

	//===========================================
	public void In_BringIn()
	{
		if ( mFsm.currentState != State.BRING_IN )
		{
			gameObject.SetActive(true);
			mFsm.ChangeState(State.BRING_IN, Out_BringIn);

			animTextBlink.Blink();
		}
	}

	void Out_BringIn()
	{
		animTextBlink.StopTween();
	}

	//===========================================

	public void In_DissMiss()
	{
		if ( mFsm.currentState != State.DISS_MISS )
		{
			mFsm.ChangeState(State.DISS_MISS, Out_DissMiss);
			// The object is deactivated only in the fade-out's completion callback, so the text
			// fades before the prompt disappears.
			animTextBlink.StopFadeOut(()=>{
				gameObject.SetActive(false);
			});
		}
	}
	
	void Out_DissMiss()
	{
		animTextBlink.StopTween();
	}

	//===========================================================
	public void BtnSkip()
	{
		GameCanvasViewer.ins.Skip();
	}
}
