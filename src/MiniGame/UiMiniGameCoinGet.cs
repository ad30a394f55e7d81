/*
 * Shows the mini game's catch counter and pops the coin icon whenever the count changes.
 * In_BringIn opens the panel with the current catch count. EffectGet writes the new number and
 * plays a two-stage tween: the coin moves up and grows, then returns to rest. The first move's
 * completion starts the second stage.
 */
using UnityEngine;
using DG.Tweening;
public class UiMiniGameCoinGet : MonoBehaviour
{
	public static UiMiniGameCoinGet ins { get; private set; }
	public Transform m_body;
	public UILabel m_lbCount;
	public Transform m_coin;
	Tweener m_twnMove;
	Tweener m_twnScale;
	private void Awake()
	{
		ins = this;
		m_body.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
	public void In_BringIn()
	{
		gameObject.SetActive(true);
		SetCount(MiniGame1.ins.minigameScore.catchCount);
	}

	private void SetCount(int _n)
	{
		m_lbCount.text = _n.ToString();
	}

	public void In_DissMiss()
	{
		gameObject.SetActive(false);
	}

	internal void EffectGet(int _n)
	{
		SetCount(_n);
		PlayGetAnimation();
	}

	private void PlayGetAnimation()
	{
		// Killing both running tweens first means back-to-back catches restart the pop from rest
		// instead of stacking moves.
		PUtil.KillTween(ref m_twnMove);
		PUtil.KillTween(ref m_twnScale);

		m_coin.localPosition = Vector3.zero;
		m_coin.localScale = Vector3.one;

		m_twnMove = m_coin.DOLocalMove(new Vector3(0, 50, 0), 0.1f).SetRelative(false).OnComplete(PlayGetAnimation2);
		m_twnScale = m_coin.DOScale(new Vector3(1.2f, 1.2f, 1), 0.1f).SetRelative(false);
	}
	private void PlayGetAnimation2()
	{
		m_twnMove = m_coin.DOLocalMove(new Vector3(0, 0, 0), 0.1f).SetRelative(false);
		m_twnScale = m_coin.DOScale(new Vector3(1f, 1f, 1), 0.1f).SetRelative(false);
	}
}
