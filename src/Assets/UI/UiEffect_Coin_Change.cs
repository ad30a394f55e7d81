/*
 * Counts a label from a start value to an end value over one second with linear easing, writing
 * each step through a format string. Play kills any running tween, so a new count replaces the old
 * one. CeilToInt rounds intermediate values up; from 100 to 200 at t = 0.505, the lerp gives
 * 150.5, shown as 151.
 */
using DG.Tweening;
using UnityEngine;

public class UiEffect_Coin_Change : MonoBehaviour {

    public UILabel m_lb;
    Tweener m_twn;
    string m_format;
    int m_start;
    public int m_end;

    /// <summary>
    /// Falls back to a UILabel on this object and returns without animating if there is none.
    /// </summary>
    internal void Play(string _format, int _start, int _end)
    {
        if (m_lb == null)
        {
            m_lb = GetComponent<UILabel>();
        }
        if(m_lb == null)
        {
            return;
        }
     
        m_format = _format;
        m_start = _start;
        m_end = _end;

        PUtil.KillTween(ref m_twn);
        m_twn = DOVirtual.Float(0, 1, 1, OnProcess).SetEase(Ease.Linear);
    }

    private void OnProcess(float _v)
    {
        int coin = Mathf.CeilToInt(Mathf.Lerp(m_start, m_end, _v));
        m_lb.text = string.Format(m_format, coin);
    }
}
