/*
 * Shows the player's life as a fill gauge read from GamePlayerInfo.lifePersent. ChangedLife copies
 * the value into the gauge, and when the value rose since the last call it flashes the gauge from
 * white to black over 0.1 seconds. Bring-in and dismiss hold the input blind for one frame around
 * showing or hiding.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class UiLife : MonoBehaviour
{
	public static UiLife Ins { get; private set; }
	//-------------------------------------
	public UISprite m_gauge;
	public GamePlayerInfo mPlayerInfo;
	/// <summary>
	/// Holds the fill from the previous ChangedLife. It starts at 0, so the first Initlize with any
	/// life left also plays the flash.
	/// </summary>
	float m_lastGauge;
	Tweener m_gaugeTween;
	//--------------------------------------------
	public Transform mBody;
	//---------------------------------------------
	private void Awake()
	{
		Ins = this;
		mBody.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
	private void OnDestroy()
	{
		if (Ins == this)
		{
			Ins = null;
		}
	}
	//---------------------------------------------
	public void Initlize(GamePlayerInfo info)
	{
		mPlayerInfo = info;
		ChangedLife();
	}
	public void ChangedLife()
	{
		m_gauge.fillAmount = mPlayerInfo.lifePersent;
		// Only gains flash: 0.5 to 0.75 plays the tween, while 0.5 to 0.25 only updates the fill.
		if (m_gauge.fillAmount > m_lastGauge)
		{
			PlayGaugeAnimation();
		}
		m_lastGauge = m_gauge.fillAmount;
	}

	private void PlayGaugeAnimation()
	{
		// Killing the previous tween lets a quick second gain restart the flash from white.
		PUtil.KillTween(ref m_gaugeTween);
		m_gauge.color = Color.white;
		m_gaugeTween = DOVirtual.Float(0, 1, 0.1f, OnChangedColor).SetEase(Ease.Linear);
	}

	private void OnChangedColor(float _v)
	{
		m_gauge.color = Color.Lerp(Color.white, Color.black, _v);
	}

	//---------------------------------------------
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
		PUiSuperBlind.ins.BringIn(gameObject);
		yield return null;
		PUiSuperBlind.ins.DissMiss(gameObject);
	}
	//---------------------------------------------
	public void In_DissMiss()
	{
		if (this.mFsm.currentState == State.BRING_IN)
		{
			this.mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
			StartCoroutine(Co_DissMiss());
		}
	}

	private IEnumerator Co_DissMiss()
	{
		PUiSuperBlind.ins.BringIn(gameObject);
		yield return null;
		PUiSuperBlind.ins.DissMiss(gameObject);
		gameObject.SetActive(false);
	}
	//---------------------------------------------	
	private FSM mFsm = new FSM();
}
