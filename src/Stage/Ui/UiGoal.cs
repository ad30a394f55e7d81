/*
 * Shows the stage goal progress bar, which fills as domino packs are hit. Initlize sets the total,
 * resets the hit count and subscribes to the game-play hit event. Each hit raises the count and
 * refreshes the bar. Bring-in and dismiss are gated by the state machine, and the dismiss holds
 * the input blind until its real-time animation ends.
 */
using System.Collections;
using UnityEngine;

public class UiGoal : MonoBehaviour
{
	public static UiGoal Ins { get; private set; }
	//------------------------------------------
	public Transform mBody;
	public PAnimRoot m_animRoot;
	//------------------------------------------
	float mTotalDominoCount;
	float mPlayedDominoCount;
	//---------------------------------------------
	private void Awake()
	{
		Ins = this;
		mBody.gameObject.SetActive(true);
		gameObject.SetActive(false);
		m_animRoot.Initlize();
	}
	private void OnDestroy()
	{
		if (Ins == this)
		{
			Ins = null;
		}
		RevEvent();
	}
	//---------------------------------------------
	public void Initlize(int totalCount)
	{
		mTotalDominoCount = totalCount;
		mPlayedDominoCount = 0;
		UpdateProgressBar();
		// AddEvent is guarded by mAddedEvent, so calling Initlize again resets the counters
		// without subscribing twice.
		AddEvent();
	}

	public void In_BringIn()
	{
		if (this.mFsm.currentState == State.NONE || this.mFsm.currentState == State.DISS_MISS)
		{
			gameObject.SetActive(true);
			this.mFsm.ChangeState(State.BRING_IN, StopAllCoroutines);
			StartCoroutine(Co_BringIn());
		}
	}

	private IEnumerator Co_BringIn()
	{
		m_animRoot.Play("BringIn");
		yield return null;
	}

	//---------------------------------------------
	bool mAddedEvent;
	private void AddEvent()
	{
		if (mAddedEvent)
			return;
		mAddedEvent = true;
		GamePlayEvent.Ins.onNewHitDominoPack += OnNewHitDominoPack;
	}

	private void RevEvent()
	{
		if (!mAddedEvent)
			return;
		mAddedEvent = false;
		// The event owner may already be gone during teardown, hence the null check.
		if (GamePlayEvent.Ins != null)
		{
			GamePlayEvent.Ins.onNewHitDominoPack -= OnNewHitDominoPack;
		}
	}
	private void OnNewHitDominoPack(DominoPack obj)
	{
		mPlayedDominoCount++;
		UpdateProgressBar();
	}

	[Header("-수동연결-")]
	public UISprite mUiGaolProgressBar;
	private void UpdateProgressBar()
	{
		mUiGaolProgressBar.fillAmount = CalRemainValue();
	}

	/// <summary>
	/// Returns the hit fraction, not the remainder: 10 of 40 packs hit gives 0.25. Clamp01 keeps
	/// any extra hits at a full bar.
	/// </summary>
	private float CalRemainValue()
	{
		return Mathf.Clamp01(mPlayedDominoCount / mTotalDominoCount);
	}
	//---------------------------------------------
	public void In_DissMiss()
	{
		if (this.mFsm.currentState == State.BRING_IN)
		{
			// Besides stopping coroutines, the action passed to the state change releases the
			// blind held for this object.
			this.mFsm.ChangeState(State.DISS_MISS, () => { StopAllCoroutines(); PUiSuperBlind.ins.DissMiss(gameObject); });
			StartCoroutine(Co_DissMiss());
		}
	}

	private IEnumerator Co_DissMiss()
	{
		PUiSuperBlind.ins.BringIn(gameObject);
		m_animRoot.Play("DissMiss");
		yield return new WaitForSecondsRealtime(m_animRoot.GetLength("DissMiss"));
		PUiSuperBlind.ins.DissMiss(gameObject);
		gameObject.SetActive(false);
	}
	//---------------------------------------------	
	private FSM mFsm = new FSM();
}
