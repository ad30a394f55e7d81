/*
 * Popup where the player enters a nickname. The input is checked locally, in order, for length
 * over 10, emptiness and special characters; each failure shows a notice and stops. A passing name
 * is sent to the server while input is blocked and the connecting indicator is held. On success
 * the nickname is stored on LocalPlayer and the popup closes. The callback passed to In_BringIn is
 * then invoked from On_DissMissEnd.
 */
using UnityEngine;

public class UiNickName : UiPopup2
{
    public static UiNickName ins { get; private set; }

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
    //-----------------------------------------
    System.Action mOnClosed;

    public void In_BringIn(System.Action onClosed)
    {
        // When the popup cannot be brought in, the new callback is not stored and any earlier one
        // stays.
        if (CanBringInState())
        {
            mOnClosed = onClosed;
            In_BringIn();
        }
    }
    //------------------------------
    [Header("-다국어용")]
    public UILabel m_lbTitle;
    public UILabel m_lbTouchHere;
    public UILabel m_lbDesc1;
    public UILabel m_lbDesc2;

    protected override void On_BringInBefore()
    {
        base.On_BringInBefore();
        Update_Language();
    }

    private void Update_Language()
    {
        m_lbTitle.text = Msg.NICK_NAME_TITLE;
        m_lbTouchHere.text = Msg.NICK_NAME_TOUCH_HERE;
        m_lbDesc1.text = Msg.NICK_NAME_DESC1;
        m_lbDesc2.text = Msg.NICK_NAME_DESC2;
    }
    //-------------------------------
    public UIInput mInput;
    public void BtnMakeNickName()
    {
        if (mInput.value.Length > 10)
        {
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, Msg.Server_TooLongNickName, AskType.Yes, null);
            return;
        }

        if (string.IsNullOrEmpty(mInput.value))
        {
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, Msg.Server_NullName, AskType.Yes, null);
            return;
        }
        if (PUtil.Letter_HasSpecialText(mInput.value))
        {
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, Msg.Server_NotUseSpecialText, AskType.Yes, null);
            return;
        }

        PUiSuperBlind.ins.BringIn(gameObject);
        SData_SetNickName _data = new SData_SetNickName();
        // The name sent is kept in _data, so the success callback stores that value, not whatever
        // the input field holds by then.
        _data.nick_name = mInput.value;
        UiNetConnecting.ins.BringIn(this);
        NetManager.Get().SetNickName_Send(_data, _result =>
        {
            PUiSuperBlind.ins.DissMiss(gameObject);
            UiNetConnecting.ins.DissMiss(this);
            if (_result.isSuccess)
            {
                LocalPlayer.ins.SetNickname(_data.nick_name);
                In_DissMiss();
            }
            else
            {
                // On failure the popup stays open and shows the server's message.
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes);
            }
        });
    }

    protected override void On_CancelAndDissMiss()
    {
        base.On_CancelAndDissMiss();
    }
    protected override void On_DissMissEnd()
    {
        base.On_DissMissEnd();
        mOnClosed?.Invoke();
    }
}
