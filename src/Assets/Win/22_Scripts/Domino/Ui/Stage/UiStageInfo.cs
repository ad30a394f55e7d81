/*
 * Shows the chapter and stage label and the player's score for the selected stage, and keeps both
 * current while shown. In_BringIn activates the panel, plays BringIn, subscribes OnChangedStage to
 * the stage-selection event and feeds it the current stage. In_DissMiss unsubscribes, plays
 * DissMiss and deactivates the object after that clip's length in real time. The FSM state decides
 * which of these calls has any effect.
 */
using System.Collections;
using UnityEngine;


public class UiStageInfo : MonoBehaviour
{
	public Transform body;
	public UAnimRoot uanimRoot;

	public UILabel lbStage;
	public UILabel lbScore;

	FSM fsm = new FSM();

	/// <summary>
	/// These start at -1, so the first OnChangedStage call cannot match them and fills the labels.
	/// They are not reset on dismiss, so reopening on the same stage keeps the earlier text.
	/// </summary>
	int mLastChapter = -1;
	int mLastStage = -1;

	public static UiStageInfo ins { get; private set; }
	//===========================================================
	void Awake()
	{
		ins = this;
		body.gameObject.SetActive(true);

		uanimRoot.Initlize();
		gameObject.SetActive(false);
		
	}

	void OnDestroy()
	{
		if ( ins == this )
		{
			ins = null;
		}
	}

	public void Initlize()
	{
	}

	//===========================================================
	internal void In_BringIn()
	{
		State state = fsm.currentState;

		switch (state)
		{
			case State.NULL:
			case State.INITLIZE:
			case State.DISS_MISS:
				{
					gameObject.SetActive(true);
					fsm.ChangeState(State.BRING_IN);

					uanimRoot.Play("BringIn");

					GameEvent.ins.on_ui_selectedStage += OnChangedStage;

					UiGameStageItem item = UiGameStagePack.ins.GetCurrentStage();
					if ( item != null )
					{
						OnChangedStage(item.chapter, item.subStage);
					}
				}
				break;
		}
	}

	public void In_DissMiss()
	{
		State state = fsm.currentState;

		switch (state)
		{
			case State.BRING_IN:
				{
					fsm.ChangeState(State.DISS_MISS, StopAllCoroutines);

					// StartCoroutine runs Co_DissMiss up to its first yield at once. The handler
					// is therefore removed before this returns, and a later In_BringIn cannot
					// subscribe it twice.
					StartCoroutine(Co_DissMiss());
				}
				break;
		}
	}

	IEnumerator Co_DissMiss()
	{
		GameEvent.ins.on_ui_selectedStage -= OnChangedStage;
		uanimRoot.Play("DissMiss");
		yield return new WaitForSecondsRealtime(uanimRoot.GetLength("DissMiss"));

		gameObject.SetActive(false);
	}

	//===========================================================
	void OnChangedStage(int _chapter, int _stage)
	{
		if ( mLastChapter == _chapter && mLastStage == _stage )
		{
			return;
		}

		mLastChapter = _chapter;
		mLastStage = _stage;
		
		lbStage.text = string.Format(MsgFixed.STAGE_INFO_STAGEMODE, mLastChapter, mLastStage);

		lbScore.text = string.Format(Msg.STAGE_INFO_MYSCORE,
			PUtil.ToMoney(LocalPlayer.ins.inven_chapter_stage.GetScore(mLastChapter, mLastStage)));

		uanimRoot.Play("BringIn");
	}


}
