/*
 * Left or right paging arrow on the ranking panel. Active plays the show or hide animation only
 * when the visibility actually changes, and the button forwards this arrow's direction to
 * UiRank.MoveRanking.
 */
using UnityEngine;
using DG.Tweening;

public class UiRank_PageArrow : MonoBehaviour
{
    public GameObject targetActive;
    public PAnimRoot m_animRoot;
    public bool isRight;

    /// <summary>
    /// 보이라면 true
    /// </summary>
    private bool m_isActive = true;

    private void Awake()
    {
        m_animRoot.Initlize();
    }

    public void Active(bool _b)
    {
        // m_isActive starts true, so an arrow that is already shown skips the animation when told
        // to show again.
        if (m_isActive != _b)
        {
            m_isActive = _b;
            StartCoroutine(ActiveRoutine(m_isActive));
        }
    }

    private System.Collections.IEnumerator ActiveRoutine(bool _b)
    {
        // Input stays blocked from the start of the animation until its length has passed in real
        // time, and the block is lifted with the same gameObject key.
        PUiSuperBlind.ins.BringIn(gameObject);
        if (_b)
        {
            m_animRoot.Play("BringIn");
            yield return new WaitForSecondsRealtime(m_animRoot.GetLength("BringIn"));
        }
        else
        {
            m_animRoot.Play("DissMiss");
            yield return new WaitForSecondsRealtime(m_animRoot.GetLength("DissMiss"));
        }
        PUiSuperBlind.ins.DissMiss(gameObject);
    }

    public void Btn_Active()
    {
        UiRank.ins.MoveRanking(isRight);
    }

}
