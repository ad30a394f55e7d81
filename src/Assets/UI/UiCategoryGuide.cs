/*
 * Shows a title banner for the current main-menu screen and runs its show, hide and
 * category-switch animations. In_BringIn records the menu state and toggles the stage or back
 * objects. It then picks a localized title for that state and plays BringIn. The ranking title
 * also depends on a stored mode, which Update_Category changes between an out and an in animation
 * while a blocking overlay is raised. In_DissMiss plays DissMiss and deactivates the object
 * afterward, and BtnBack returns to a main-scene menu chosen from the last recorded state. A small
 * FSM makes a repeated bring-in or dismiss call do nothing while that transition is current.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiCategoryGuide : MonoBehaviour
{
    public Transform body;
    public UAnimRoot uanimRoot;

    FSM mFsm = new FSM();

    State mLastMenuState;

    public static UiCategoryGuide ins { get; private set; }
    /// <summary>
    /// Registers the singleton, turns the body child on and initializes the animation root, then
    /// deactivates the whole object, so the banner starts hidden but its body is already active
    /// when In_BringIn later activates the root.
    /// </summary>
    public void Awake()
    {
        ins = this;

        body.gameObject.SetActive(true);
        uanimRoot.Initlize();
        gameObject.SetActive(false);

    }

    /// <summary>
    /// Clears the static reference only when it still points at this instance, so destroying an
    /// older copy does not unset a newer one.
    /// </summary>
    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    /// <summary>
    /// Ranking mode read by UpdateInfo_Rank; it is written only by the two-argument In_BringIn and
    /// by Update_Category, and otherwise keeps its last value.
    /// </summary>
    eModeList m_mode_rank;
    public void In_BringIn(State _state, eModeList _mode)
    {
        m_mode_rank = _mode;
        In_BringIn(_state);
    }

    /// <summary>
    /// Ignored while already in BRING_IN. The state passed in is stored for BtnBack before the
    /// title is filled and BringIn plays on the now active object.
    /// </summary>
    internal void In_BringIn(State _state)
    {
        if (mFsm.currentState != State.BRING_IN)
        {
            mFsm.ChangeState(State.BRING_IN);
            gameObject.SetActive(true);
            mLastMenuState = _state;

            UpdateInfo(_state);
            uanimRoot.Play("BringIn");
        }
    }

    /// <summary>
    /// States without a case leave the current title text untouched, but they still get the
    /// stage/back object toggle.
    /// </summary>
    private void UpdateInfo(State _state)
    {
        Update_ForObject(_state);
        switch (_state)
        {
            case State.MainScene_Mode_Stage:
                {
                    UpdateInfo_Stage();
                }
                break;
            case State.MainScene_ModeSelect:
                {
                    UpdateInfo_Mode();
                }
                break;
            case State.MainScene_Mode_User:
                {
                    UpdateInfo_Mode_User();
                }
                break;
            case State.MainScene_Option:
                {
                    UpdateInfo_Option();
                }
                break;
            case State.MainScene_Shop:
                {
                    UpdateInfo_Shop();
                }
                break;
            case State.MainScene_Ranking:
                {
                    UpdateInfo_Rank();
                }
                break;
            case State.MainScene_Gacha:
                {
                    UpdateInfo_Gacha();
                }
                break;
        }
    }

    internal void Update_Category(eModeList _mode)
    {
        StartCoroutine(Update_Category_Routine(_mode));
    }

    /// <summary>
    /// The overlay is raised before the out animation and lowered after the in animation, so it
    /// covers both. Waits use unscaled real time. The title is swapped only once the out clip has
    /// finished. For example, with 0.3 s clips the overlay stays up for about 0.6 s.
    /// </summary>
    IEnumerator Update_Category_Routine(eModeList _mode)
    {
        PUiSuperBlind.ins.BringIn(gameObject);

        uanimRoot.Play("CategoryChange_Out");
        yield return new WaitForSecondsRealtime(uanimRoot.GetLength("CategoryChange_Out"));

        m_mode_rank = _mode;
        UpdateInfo(State.MainScene_Ranking);

        uanimRoot.Play("CategoryChange_In");
        yield return new WaitForSecondsRealtime(uanimRoot.GetLength("CategoryChange_In"));


        PUiSuperBlind.ins.DissMiss(gameObject);
    }

    public GameObject forStage;
    public GameObject forBack;

    /// <summary>
    /// Only ModeSelect shows forStage; every other state, including those UpdateInfo has no case
    /// for, shows forBack.
    /// </summary>
    private void Update_ForObject(State _state)
    {
        if (_state == State.MainScene_ModeSelect)
        {
            forStage.SetActive(true);
            forBack.SetActive(false);
        }
        else
        {
            forStage.SetActive(false);
            forBack.SetActive(true);
        }
    }

    public UILabel lbTitle;

    private void UpdateInfo_Stage()
    {
        lbTitle.text = Msg.Category_MainSceneStageSelect;
    }

    private void UpdateInfo_Mode()
    {
        lbTitle.text = Msg.Category_MainScene_Mode;
    }

    private void UpdateInfo_Mode_User()
    {
        lbTitle.text = Msg.Category_MainScene_Mode_User;
    }

    private void UpdateInfo_Option()
    {
        lbTitle.text = Msg.Category_MainSceneOption;
    }

    private void UpdateInfo_Shop()
    {
        lbTitle.text = Msg.Category_MainSceneShop;
    }

    /// <summary>
    /// Modes other than Stage and User leave the title as it was.
    /// </summary>
    private void UpdateInfo_Rank()
    {
        switch (m_mode_rank)
        {
            case eModeList.Stage:
                {
                    lbTitle.text = Msg.Category_MainSceneRank;
                }
                break;
            case eModeList.User:
                {
                    lbTitle.text = Msg.USER_MODE_RANKING;
                }
                break;
        }
    }

    private void UpdateInfo_Gacha()
    {
        lbTitle.text = Msg.Category_MainSceneGacha;
    }

    /// <summary>
    /// A repeat call while already dismissing does nothing. Otherwise the state change is given
    /// StopAllCoroutines, and then the hide routine starts.
    /// </summary>
    public void In_DissMiss()
    {
        if (mFsm.currentState != State.DISS_MISS)
        {
            mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
            StartCoroutine(Co_DissMIss());
        }
    }

    /// <summary>
    /// The stage and user mode screens both go back to the mode menu. Any other recorded state,
    /// including the default before any bring-in, goes to In_Menu_ModeOrStage.
    /// </summary>
    public void BtnBack()
    {
        if (mLastMenuState == State.MainScene_Mode_Stage)
        {
            MainScene.ins.In_Menu_Mode();
        }
        else if (mLastMenuState == State.MainScene_Mode_User)
        {
            MainScene.ins.In_Menu_Mode();
        }
        else
        {
            MainScene.ins.In_Menu_ModeOrStage();
        }
    }

    /// <summary>
    /// The object is deactivated only after waiting the DissMiss clip length in real time.
    /// </summary>
    IEnumerator Co_DissMIss()
    {
        uanimRoot.Play("DissMiss");
        yield return new WaitForSecondsRealtime(uanimRoot.GetLength("DissMiss"));

        gameObject.SetActive(false);
    }
}
