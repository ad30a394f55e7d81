/*
 * Combo counter label. ShowCombo writes the number and fires the show trigger when the object was
 * inactive, or the change trigger when it was already visible. Hide deactivates the object, and
 * ScreenOut and ScreenIn park it far off-screen and then restore its saved position.
 */
using UnityEngine;

public class UiCombo : MonoBehaviour
{
    public Transform mTnBody;
    public Animator mAnim;
    public UILabel mLbCombo;
    public SimpleAnimRoot simpleAnimRoot;

    public static UiCombo Ins { get; private set; }

    bool mIsShow;

    /// <summary>
    /// Body on, root off, so activeSelf being false means hidden and the first ShowCombo fires the
    /// show trigger.
    /// </summary>
    private void Awake()
    {
        Ins = this;
        mTnBody.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        if (Ins == this)
        {
            Ins = null;
        }
    }

    public void ShowCombo(int combo)
    {
        mLbCombo.text = combo.ToString();

        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            mAnim.SetTrigger("show");
        }
        else
        {
            mAnim.SetTrigger("change");
        }
    }

    public void Hide()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    Vector3 m_backupPosition;

    /// <summary>
    /// Saves the current position each call, so a second ScreenOut before ScreenIn stores the
    /// parked spot and ScreenIn would then restore (10000, 0, 0).
    /// </summary>
    internal void ScreenOut()
    {
        m_backupPosition = transform.position;
        transform.position = new Vector3(10000, 0, 0);
    }

    public void ScreenIn()
    {
        transform.position = m_backupPosition;
    }
}
