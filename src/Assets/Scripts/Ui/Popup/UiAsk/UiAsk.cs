/*
 * Shared yes/no popup that hosts three content panels (plain message, stage purchase, character
 * purchase) and reports the player's choice to a callback the caller supplies. Each In_BringIn_*
 * entry sets the mode, hides all panels, has the chosen panel store its data, stores the callback
 * and starts the bring-in. The base popup's hooks then let the active panel draw itself before
 * bring-in and react after bring-in ends or before dismiss begins. A button or a cancel records
 * mResult before the dismiss, and On_DissMissEnd passes that result to the callback, so the
 * callback runs only once the popup has fully closed. Ready creates the instance from Resources on
 * demand.
 */
using System;
using UnityEngine;
using static GameInfo;

public class UiAsk : UiPopup3
{
    public UiAsk_Message uiAskMessage;
    public UiAsk_BuyStage uiAskBuyStage;
    public UiAsk_BuyCharacter uiAskBuyCharacter;
    AskMode mAskMode;
    System.Action<AskResult> mOnResult;

    public GameObject mNo;
    public UIGrid btnGrid;
    public Transform m_btnRoot;

    /// <summary>
    /// Set in On_Awake and cleared in On_Destroy only if it still refers to this instance, so
    /// destroying an older instance does not null a newer one.
    /// </summary>
    public static UiAsk Ins { get; private set; }

    public static void Ready()
    {
        if (Ins == null)
        {
            Ins = Instantiate(Resources.Load<GameObject>("Ui/UiAsk"), PUiRoot.Ins.transform).GetComponent<UiAsk>();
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

    /// <summary>
    /// No SetAskType call here: UiAsk_BuyStage.UpdateDisplay sets YesNoCancel during bring-in.
    /// </summary>
    internal void In_BringIn_BuyStage(int _chapter, int _stage, Action<AskResult> _onResult)
    {
        mAskMode = AskMode.BuyStage;
        // Hiding every panel first keeps a panel from the previous mode from staying visible.
        InActive();
        uiAskBuyStage.Setting(_chapter, _stage);
        mOnResult = _onResult;
        In_BringIn();
    }

    public void In_BringIn_BuyCharacter(int _id, Action<AskResult> _onResult)
    {
        mAskMode = AskMode.BuyCharacter;
        InActive();
        uiAskBuyCharacter.Setting(_id);
        mOnResult = _onResult;
        SetAskType(AskType.YesNoCancel);
        In_BringIn();
    }

    /// <summary>
    /// _onResult defaults to null, and On_DissMissEnd then skips the callback.
    /// </summary>
    public void In_BringIn_Message(string _title, string _message, AskType _askType, Action<AskResult> _onResult = null)
    {
        mAskMode = AskMode.Message;
        InActive();
        uiAskMessage.Setting(_title, _message, _askType);
        mOnResult = _onResult;
        SetAskType(_askType);
        In_BringIn();
    }



    protected override void On_BringInBefore()
    {
        base.On_BringInBefore();
        switch (mAskMode)
        {
            case AskMode.Message:
                uiAskMessage.UpdateDisplay();
                break;
            case AskMode.BuyStage:
                uiAskBuyStage.UpdateDisplay();
                break;
            case AskMode.BuyCharacter:
                uiAskBuyCharacter.UpdateDisplay();
                break;
        }
    }

    protected override void On_BringInEnd()
    {
        base.On_BringInEnd();
        switch (mAskMode)
        {
            case AskMode.Message:
                break;
            case AskMode.BuyStage:
                break;
            case AskMode.BuyCharacter:
                uiAskBuyCharacter.BringInAfter();
                break;
            default:
                break;
        }
    }

    void InActive()
    {
        uiAskBuyStage.InActive();
        uiAskMessage.InActive();
        uiAskBuyCharacter.InActive();
    }



    private void SetAskType_Yes()
    {
        mNo.SetActive(false);
        btnGrid.Reposition();
    }

    public void SetButtonPosiion_BottomLine()
    {
        // Used by the character panel; the message and stage panels use the inner position of
        // -204.
        m_btnRoot.localPosition = new Vector3(0f, -346f, 0f);
    }

    public void SetButtonPosition_BottomInner()
    {
        m_btnRoot.localPosition = new Vector3(0f, -204f, 0f);
    }

    void SetAskType_YesNoCancel()
    {
        mNo.SetActive(true);
        btnGrid.Reposition();
    }

    /// <summary>
    /// Any other AskType value leaves the No button in its current state.
    /// </summary>
    public void SetAskType(AskType askType)
    {
        switch (askType)
        {
            case AskType.YesNoCancel:
                SetAskType_YesNoCancel();
                break;
            case AskType.Yes:
                SetAskType_Yes();
                break;
            default:
                break;
        }
    }

    protected override void On_CancelAndDissMiss()
    {
        base.On_CancelAndDissMiss();
        // Closing by cancel reports Cancel to the callback.
        mResult = AskResult.Cancel;
    }

    public void BtnYes()
    {
        mResult = AskResult.Yes;
        In_DissMiss();
    }

    public void BtnNo()
    {
        mResult = AskResult.No;
        In_DissMiss();
    }

    /// <summary>
    /// Holds the last choice until On_DissMissEnd reads it; it is not reset between openings, so a
    /// dismiss path that sets nothing reports the previous value.
    /// </summary>
    AskResult mResult;

    protected override void On_DissMissBefore()
    {
        base.On_DissMissBefore();
        switch (mAskMode)
        {
            case AskMode.Message:
                break;
            case AskMode.BuyStage:
                break;
            case AskMode.BuyCharacter:
                uiAskBuyCharacter.DissMissBefore();
                break;
            default:
                break;
        }
    }

    protected override void On_DissMissEnd()
    {
        base.On_DissMissEnd();

        if (mOnResult != null)
        {
            mOnResult(mResult);
        }
    }
}
