/*
 * Pause popup built on UiPopup5. Each button records a RESULT_* code, and Home also tells
 * MainScene which menu to start on for the current game mode. Every button then closes the popup.
 * When the close finishes, On_DissMissEnd wraps the code in a successful PResult and passes it to
 * the callback given to In_BringIn. The back key counts as continue.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class UiPause : UiPopup5
{
    public const int RESULT_HOME = 0;
    public const int RESULT_RETRY = 1;
    public const int RESULT_CONTINUE = 2;

    public static UiPause ins { get; private set; }

    private Action<PResult> m_onFinish;
    /// <summary>
    /// Not reset when the popup opens, so every close path sets it before the close ends.
    /// </summary>
    private int m_result;

    public UILabel m_lng_title;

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

    public void In_BringIn(Action<PResult> _onFinish)
    {
        m_onFinish = _onFinish;
        In_BringIn();
    }

    protected override void On_BackKeyToDissMiss()
    {
        base.On_BackKeyToDissMiss();

        m_result = RESULT_CONTINUE;
    }
    private void Update_Lng(){
        m_lng_title.text = Msg.PAUSE;
    }
    public void Btn_Home()
    {
        // Game modes other than Stage and User leave the menu start state unchanged.
        switch (GameManager.gameMode)
        {
            case eModeList.Stage:
                MainScene.Set_Menu_StartWith(State.MainScene_Mode_Stage);
                break;
            case eModeList.User:
                MainScene.Set_Menu_StartWith(State.MainScene_Mode_User);
                break;
        }

        m_result = RESULT_HOME;
        In_DissMiss();
    }

    public void Btn_Retry()
    {
        m_result = RESULT_RETRY;
        In_DissMiss();
    }
    public void Btn_Continue()
    {
        m_result = RESULT_CONTINUE;
        In_DissMiss();
    }

    protected override void On_BringInBefore()
    {
        base.On_BringInBefore();
        Update_Lng();

    }

    protected override void On_DissMissEnd()
    {
        base.On_DissMissEnd();

        PResult r = new PResult();
        // The result code travels as the success value. The callback is optional and is skipped
        // when null.
        r.SetSuccess(m_result, null);

        if (m_onFinish != null)
        {
            m_onFinish(r);
        }
    }

}
