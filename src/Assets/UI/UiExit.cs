/*
 * Exit confirmation popup created on demand from Resources under the UI root. The exit and close
 * buttons set a result and dismiss the popup. The stored callback then gets Yes for exit or Cancel
 * for close only after dismissal has finished. A separate button opens a fixed store page URL.
 */
using System;
using UnityEngine;

public class UiExit : UiPopup2
{
    System.Action<AskResult> mOnFinish;

    public static UiExit Ins { get; private set; }

    /// <summary>
    /// Defaults to Cancel and is not reset on bring-in, so a reopened popup keeps the previous
    /// result until a button sets it.
    /// </summary>
    AskResult mResult = AskResult.Cancel;

    public UILabel m_lng_title;
    public UILabel m_lng_exit;
    public UILabel m_lng_close;

    /// <summary>
    /// Does nothing once an instance is registered; otherwise it loads the prefab and clones it
    /// under the UI root.
    /// </summary>
    public static void Ready()
    {
        if (Ins == null)
        {
            GameObject prefab = Resources.Load<GameObject>("Ui/UiExit");
            PUiRoot root = PUiRoot.Ins;
            GameObject clone = Instantiate(prefab, root.transform);

            Ins = clone.GetComponent<UiExit>();
        }
    }

    protected override void On_Awake()
    {
        base.On_Awake();
        Ins = this;
    }

    protected override void On_Destroy()
    {
        base.On_Destroy();
        if (Ins == this)
        {
            Ins = null;
        }
    }

    public void BtnDownload()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cardgame&hl=ko");
    }

    /// <summary>
    /// Replaces any earlier callback before showing.
    /// </summary>
    public void In_BringIn(System.Action<AskResult> onFinish)
    {
        mOnFinish = onFinish;
        base.In_BringIn();
    }

    public void BtnCancel()
    {
        mResult = AskResult.Cancel;
        In_DissMiss();
    }

    public void BtnExit()
    {
        mResult = AskResult.Yes;
        In_DissMiss();
    }


    /// <summary>
    /// The callback runs after the base dismissal end, so the popup has finished closing when the
    /// caller acts on the result.
    /// </summary>
    protected override void On_DissMissEnd()
    {
        base.On_DissMissEnd();

        if (mOnFinish != null)
        {
            mOnFinish(mResult);
        }
    }

    protected override void On_BringInBefore()
    {
        base.On_BringInBefore();
        Update_Lng();
    }

    private void Update_Lng()
    {
        m_lng_title.text = Msg.GAME_EXIT;
        m_lng_exit.text = Msg.EXIT;
        m_lng_close.text = Msg.CLOSE;
    }

}
