/*
 * Controls the main menu scene. It readies shared managers and UI singletons, then switches
 * between the shop, gacha, option, ranking, mode select, stage and user mode menus, and finally
 * loads the Game scene. Each menu change goes through an In_ method that checks the FSM's current
 * state, changes state with StopAllCoroutines as the callback, and starts a Co_ coroutine. Each
 * Co_ coroutine raises PUiSuperBlind on this object and closes the menu named by mFsm.preState. It
 * then initializes and brings in its own panels and lowers the blind. A static start-with value
 * chooses which menu opens after initialization.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainScene : MonoBehaviour
{
    public AudioClip clipBGM;
    public GameObject backgroundObject;

    /// <summary>
    /// Remembers which mode menu was opened last so In_Menu_ModeOrStage can return to it. Null
    /// stands for the mode select screen.
    /// </summary>
    eModeList m_lastSelected_mode = eModeList.Null;

    /* Simgleton */
    public static MainScene ins
    {
        // Set in Awake and cleared in OnDestroy only when it still refers to this instance, so
        // destroying an older instance never nulls a newer one.
        get; private set;
    }

    private void Awake()
    {
        Application.targetFrameRate = 60;
        GameInfo.CurrentScene = SceneName.Main;
        ins = this;
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    void Start()
    {
        In_Initlize();
    }

    /* for dev */
    void Start_Editor()
    {
        // With no Purchaser instance, this prepares the language chart and the purchaser, then
        // runs the login chain, which ends in In_Initlize. Otherwise it initializes directly.
        if (Purchaser.ins == null)
        {
            Chart_Lng.Ready();
            Purchaser.Ready();
            // The result is ignored, and the login chain starts right away without waiting for
            // this callback.
            Purchaser.ins.Initlize((PResult _result) =>
            {
                return;
            });
            In_EditorLogin();
        }
        else
        {
            In_Initlize();
        }
    }
    /* for dev */

    public void MenuChange2(State _next)
    {
        // Only these four menus can be opened here; any other state is ignored.
        switch (_next)
        {
            case State.MainScene_Shop:
                In_Menu_Shop();
                break;
            case State.MainScene_Gacha:
                In_Menu_Gacha();
                break;
            case State.MainScene_Option:
                In_Menu_Option();
                break;
            case State.MainScene_Ranking:
                In_Menu_Ranking();
                break;
        }
    }

    void In_Menu_Option()
    {
        // Reopening the menu already shown does nothing. The same guard is used by every other
        // In_Menu_ method.
        State _state = mFsm.currentState;
        if (_state != State.MainScene_Option)
        {
            mFsm.ChangeState(State.MainScene_Option, StopAllCoroutines);
            StartCoroutine(Co_Menu_Option());
        }
    }

    void In_Menu_Ranking()
    {
        State _state = mFsm.currentState;
        if (_state != State.MainScene_Ranking)
        {
            mFsm.ChangeState(State.MainScene_Ranking, StopAllCoroutines);
            StartCoroutine(Co_Menu_Ranking());
        }
    }

    /// <summary>
    /// Logs in with the credentials loaded by BackupLoginInfo, then runs chapter info "1", chapter
    /// info "2", the character list and the item list in turn. Each request starts only when the
    /// previous one succeeded. Any failure ends the chain silently, and In_Initlize is never
    /// reached.
    /// </summary>
    void In_EditorLogin()
    {
        LocalPlayer.Ready();

        SData_Login _d = new SData_Login();
        BackupLoginInfo.LoadFromLocal();
        _d.SetInfo(BackupLoginInfo.userCode,
                   BackupLoginInfo.snsKind,
                   BackupLoginInfo.snsKey);
        NetManager.Get().Login_Send(_d, (PResult _result) =>
        {
            if (_result.isSuccess)
            {
                In_Editor_GetStageInfo();
            }
        });
    }

    void In_Editor_GetStageInfo()
    {
        NetManager.Get().ChapterInfo("1", (PResult _r) =>
        {
            if (_r.isSuccess)
            {
                In_Editor_UserModeInfo();
            }
        });
    }

    void In_Editor_UserModeInfo()
    {
        NetManager.Get().ChapterInfo("2", (PResult _r) =>
        {
            if (_r.isSuccess)
            {
                In_Editor_GetCharacterList();
            }
        });
    }

    void In_Editor_GetCharacterList()
    {
        NetManager.Get().GetCharacterList_Send((PResult _r) =>
        {
            if (_r.isSuccess)
            {
                In_Editor_ItemList();
            }
        });
    }

    void In_Editor_ItemList()
    {
        NetManager.Get().ItemList_Send((PResult _r) =>
        {
            if (_r.isSuccess)
            {
                In_Initlize();
            }
        });
    }

    /// <summary>
    /// Runs only from the NULL state, so initialization happens at most once per scene instance.
    /// </summary>
    void In_Initlize()
    {
        State _n = mFsm.currentState;
        if (_n == State.NULL)
        {
            mFsm.ChangeState(State.INITLIZE, StopAllCoroutines);
            StartCoroutine(Co_Initlize());
        }
    }

    IEnumerator Co_Initlize()
    {
        // The singletons are readied first because the rest of this coroutine and every menu
        // coroutine call through their ins fields.
        PGameCam.Ins.Initlize();
        Chart_Manager.IntilizeCommon();
        BuyManager.Ready();
        LocalPlayer.Ready();
        PSoundManager.Ready();
        PUi.Ready();
        PBackKey.Ready();
        MPay.Ready();

        PUiSuperBlind.Ready();
        UiNetConnecting.Ready();
        UiSceneBlind.Ready();
        UiSequence.Ready();
        UiGameBlind.Ready();
        UiExit.Ready();
        UiAsk.Ready();
        UiGetItem.Ready();
        UiBackBlind.Ready();

        // Both blinds stay up while the player is created, assets are unloaded and the bottom menu
        // and language UI are set up. They come down only in the DissMiss callback below.
        PUiSuperBlind.ins.BringIn(gameObject);
        UiSceneBlind.ins.In_BringIn(true, null);
        backgroundObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);

        if (GamePlayerInfo.localPlayer == null)
        {
            GamePlayerInfo.MakeLocalPlayer();
        }

        // The extra frame after unloading lets that pass start before the UI initializes.
        Resources.UnloadUnusedAssets();
        yield return null;

        UiBottomMene.ins.Initlize();
        UiSelectLangue.ins.Initlize();

        // From here on, the back key opens the exit prompt in OnTryExit.
        PBackKey.Ins.SetOnQuit(OnTryExit);

        PSoundManager.ins.BGM_FadeIn(clipBGM);

        // Only after the scene blind finishes closing do the super blind drop, auto refresh turn
        // on and the first menu open.
        UiSceneBlind.ins.DissMiss(() =>
        {
            PUiSuperBlind.ins.DissMiss(gameObject);
            MPay.ins.SetAutoRefresh(true);
            Menu_Call();
        });
    }

    /// <summary>
    /// Opens the menu requested through Set_Menu_StartWith and resets the request to NULL so it
    /// applies only once. NULL opens mode select, and values without a case open nothing.
    /// </summary>
    void Menu_Call()
    {
        State _next_menu = m_menu_startWith;
        Clear_Menu_StartWith();
        switch (_next_menu)
        {
            case State.MainScene_Shop:
                In_Menu_Shop();
                break;
            case State.MainScene_Mode_Stage:
                In_Menu_Stage();
                break;
            case State.MainScene_Mode_User:
                In_Menu_Mode_User();
                break;
            case State.NULL:
                In_Menu_Mode();
                break;
        }
    }

    /// <summary>
    /// Static, so a value set while another scene is active is still there when this scene starts.
    /// </summary>
    static State m_menu_startWith;

    void In_Menu_Shop()
    {
        State _state = mFsm.currentState;
        if (_state != State.MainScene_Shop)
        {
            mFsm.ChangeState(State.MainScene_Shop, StopAllCoroutines);
            StartCoroutine(Co_Menu_Shop());
        }
    }
    void In_Menu_Gacha()
    {
        State _state = mFsm.currentState;
        if (_state != State.MainScene_Gacha)
        {
            mFsm.ChangeState(State.MainScene_Gacha, StopAllCoroutines);
            StartCoroutine(Co_Menu_Gacha());
        }
    }

    #region ----------------- Mode
    /// <summary>
    /// Also records Stage as the last mode so In_Menu_ModeOrStage can return here.
    /// </summary>
    public void In_Menu_Stage()
    {
        State _state = mFsm.currentState;
        if (_state != State.MainScene_Mode_Stage)
        {
            mFsm.ChangeState(State.MainScene_Mode_Stage, StopAllCoroutines);
            m_lastSelected_mode = eModeList.Stage;
            StartCoroutine(Co_Menu_Mode_StageSelect());
        }
    }

    public void In_Menu_Mode_User()
    {
        State _state = mFsm.currentState;
        if (_state != State.MainScene_Mode_User)
        {
            mFsm.ChangeState(State.MainScene_Mode_User, StopAllCoroutines);
            m_lastSelected_mode = eModeList.User;
            StartCoroutine(Co_Menu_Mode_User());
        }
    }

    /// <summary>
    /// Returns to the last mode menu. Null and any unlisted value go to mode select.
    /// </summary>
    public void In_Menu_ModeOrStage()
    {
        switch (m_lastSelected_mode)
        {
            case eModeList.Stage:
                In_Menu_Stage();
                break;
            case eModeList.Null:
                In_Menu_Mode();
                break;
            case eModeList.User:
                In_Menu_Mode_User();
                break;
            default:
                In_Menu_Mode();
                break;
        }
    }

    public void In_Menu_Mode()
    {
        State _state = mFsm.currentState;
        if (_state != State.MainScene_ModeSelect)
        {
            mFsm.ChangeState(State.MainScene_ModeSelect, StopAllCoroutines);
            m_lastSelected_mode = eModeList.Null;
            StartCoroutine(Co_Menu_Mode_Select());
        }
    }
    #endregion

    /// <summary>
    /// The pattern shared by every menu coroutine: raise the blind, read the new state, update the
    /// bottom menu, and wait for the previous menu to close. Then initialize, wait a frame, bring
    /// in the panels, wait 0.5 s of real time, drop the blind, and run MenuBringInAfter.
    /// </summary>
    IEnumerator Co_Menu_Shop()
    {
        PUiSuperBlind.ins.BringIn(gameObject);
        State _cur_state = mFsm.currentState;

        UiBottomMene.ins.ChangeMenu(_cur_state);
        // preState is the menu being left. MenuDissMiss hides its panels and waits a fixed delay
        // before this menu's panels appear.
        yield return MenuDissMiss(mFsm.preState);

        UiTopMoney.ins.In_Initlize();
        UiShop.ins.Initlize();

        yield return null;
        // The money bar follows the shop's selected tab, which is read only after UiShop.Initlize.
        UiTopMoney.ins.In_BringIn(UiShop.ins.selectedMenu);

        UiShop.ins.In_BringIn();

        UiCategoryGuide.ins.In_BringIn(State.MainScene_Shop);

        // Real-time waits ignore Time.timeScale, so the delay holds even when game time is scaled
        // or paused.
        yield return new WaitForSecondsRealtime(0.5f);
        PUiSuperBlind.ins.DissMiss(gameObject);

        MenuBringInAfter(_cur_state);
    }

    IEnumerator Co_Menu_Ranking()
    {
        PUiSuperBlind.ins.BringIn(gameObject);
        State _cur_state = mFsm.currentState;

        UiBottomMene.ins.ChangeMenu(_cur_state);
        yield return MenuDissMiss(mFsm.preState);

        UiRank.ins.Initlize();

        yield return null;

        // UiRank receives the state being left, and the category guide then uses UiRank's
        // viewMode.
        UiRank.ins.In_BringIn(mFsm.preState);

        UiCategoryGuide.ins.In_BringIn(State.MainScene_Ranking, UiRank.ins.viewMode);

        yield return new WaitForSecondsRealtime(0.5f);
        PUiSuperBlind.ins.DissMiss(gameObject);

        MenuBringInAfter(_cur_state);
    }

    IEnumerator Co_Menu_Option()
    {
        PUiSuperBlind.ins.BringIn(gameObject);
        State _cur_state = mFsm.currentState;

        UiBottomMene.ins.ChangeMenu(_cur_state);
        yield return MenuDissMiss(mFsm.preState);

        UiOption.ins.Initlize();

        yield return null;

        UiOption.ins.In_BringIn();

        UiCategoryGuide.ins.In_BringIn(State.MainScene_Option);

        yield return new WaitForSecondsRealtime(0.5f);
        PUiSuperBlind.ins.DissMiss(gameObject);

        MenuBringInAfter(_cur_state);
    }

    IEnumerator Co_Menu_Gacha()
    {
        PUiSuperBlind.ins.BringIn(gameObject);
        State _cur_state = mFsm.currentState;
        UiBottomMene.ins.ChangeMenu(_cur_state);
        yield return MenuDissMiss(mFsm.preState);
        
        UiTopMoney.ins.In_Initlize();
        UiGacha.ins.Initlize();

        yield return null;

        UiGacha.ins.In_BringIn();

        UiCategoryGuide.ins.In_BringIn(State.MainScene_Gacha);

        // Gacha always uses the CharacterJem money view, whatever the shop tab is.
        UiTopMoney.ins.In_BringIn(eShopMenu.CharacterJem);

        yield return new WaitForSecondsRealtime(0.5f);
        PUiSuperBlind.ins.DissMiss(gameObject);

        MenuBringInAfter(_cur_state);
    }

    IEnumerator Co_Menu_Mode_User()
    {
        PUiSuperBlind.ins.BringIn(gameObject);
        State _cur_state = mFsm.currentState;

        UiBottomMene.ins.ChangeMenu(_cur_state);
        yield return MenuDissMiss(mFsm.preState);

        UiTopMoney.ins.In_Initlize();

        UiCharacterSelect.ins.Initlize();
        UiCharacterSelect.ins.UpdateNickName();
        UiUserModeList.ins.Initlize();

        yield return null;

        // The user mode menu brings in its list, the character select in User mode and the domino
        // description. No top money bar is brought in, although it was initialized.
        UiCategoryGuide.ins.In_BringIn(_cur_state);
        UiUserModeList.ins.In_BringIn();
        UiCharacterSelect.ins.In_BringIn(eModeList.User);
        UiDeviceStaus.ins.In_BringIn();
        UiUserDominoDesc.ins.In_BringIn();

        // The two waits add up to the 0.5 s the other menus use.
        yield return new WaitForSecondsRealtime(0.3f);

        yield return new WaitForSecondsRealtime(0.2f);
        PUiSuperBlind.ins.DissMiss(gameObject);

        MenuBringInAfter(_cur_state);
    }

    IEnumerator Co_Menu_Mode_StageSelect()
    {
        PUiSuperBlind.ins.BringIn(gameObject);
        State _cur_state = mFsm.currentState;
        UiBottomMene.ins.ChangeMenu(_cur_state);
        yield return MenuDissMiss(mFsm.preState);

        UiTopMoney.ins.In_Initlize();
        // Stage items and character select are prepared before the frame wait and shown after it,
        // with character select in Stage mode.
        UiGameStagePack.ins.IntilizeStageItems();
        UiCharacterSelect.ins.Initlize();
        UiCharacterSelect.ins.UpdateNickName();

        yield return null;

        UiCategoryGuide.ins.In_BringIn(_cur_state);

        UiStageInfo.ins.In_BringIn();
        UiTopMoney.ins.In_BringIn(eShopMenu.Jem);
        UiGameStagePack.ins.In_BringIn();
        UiCharacterSelect.ins.In_BringIn(eModeList.Stage);
        UiDeviceStaus.ins.In_BringIn();

        // The stage arrow appears 0.3 s after the other panels, and the blind drops 0.2 s after
        // the arrow.
        yield return new WaitForSecondsRealtime(0.3f);
        UiStageArrow.ins.In_BringIn();

        yield return new WaitForSecondsRealtime(0.2f);
        PUiSuperBlind.ins.DissMiss(gameObject);

        MenuBringInAfter(_cur_state);
    }

    IEnumerator Co_Menu_Mode_Select()
    {
        PUiSuperBlind.ins.BringIn(gameObject);
        State _cur_state = mFsm.currentState;
        UiBottomMene.ins.ChangeMenu(_cur_state);
        yield return MenuDissMiss(mFsm.preState);

        UiGameMode.ins.Initlize();

        yield return null;

        UiCategoryGuide.ins.In_BringIn(State.MainScene_ModeSelect);

        UiDeviceStaus.ins.In_BringIn();

        UiGameMode.ins.In_BringIn();

        yield return new WaitForSecondsRealtime(0.5f);
        PUiSuperBlind.ins.DissMiss(gameObject);

        MenuBringInAfter(_cur_state);
    }


    /// <summary>
    /// Static, so once MainStagePassed sets it, it stays true for the rest of the app session.
    /// DidFirstRunMainStage returns true only while it is still false.
    /// </summary>
    private static bool m_firstRunMainScene = false;
    [Obsolete]
    private void ShowNaverNotice()
    {
        if (DidFirstRunMainStage())
        {
            MainStagePassed();
            GLink.sharedInstance().setWidgetStartPosition(false, 60);
            GLink.sharedInstance().executeHome();
        }
    }

    private void MainStagePassed()
    {
        m_firstRunMainScene = true;
    }

    private bool DidFirstRunMainStage()
    {
        return m_firstRunMainScene == false;
    }

    /// <summary>
    /// Quits only when the exit dialog returns Button2; any other answer leaves the app running.
    /// </summary>
    void OnTryExit()
    {
        PUi.ins.PlayAudioClick();

        UiExit.Ins.In_BringIn((AskResult result) =>
        {
            if (result == AskResult.Button2)
            {
                Application.Quit();
            }
        });
    }

    /// <summary>
    /// Allowed only from the stage or user mode menus. From any other state the call is ignored.
    /// </summary>
    public void In_StartGame(eModeList _mode)
    {
        State _n = mFsm.currentState;
        if (_n == State.MainScene_Mode_Stage || _n == State.MainScene_Mode_User)
        {
            mFsm.ChangeState(State.MAIN_PLAY_GAME, StopAllCoroutines);
            StartCoroutine(Co_StartGame(_mode));
        }
    }

    /// <summary>
    /// In stage mode, when this user's tutorial-watched flag is unset, shows the tutorial behind a
    /// game blind and waits until it is no longer visible. This coroutine does not set the flag
    /// itself.
    /// </summary>
    IEnumerator Co_StartGame(eModeList _mode)
    {
        if (_mode == eModeList.Stage &&
           LocalPlayer.ins.localDisk.HasFalg(Const.FLAG_TUTORIAL_WATCHED) == false)
        {
            UiGameBlind.ins.In_BringIn(this);
            UiTutorial.Ready();
            yield return null;
            UiTutorial.ins.In_BringIn();
            yield return new WaitWhile(() => UiTutorial.ins.isVisible);
            UiGameBlind.ins.In_DissMiss(this);
        }

        // Copies the chosen character into the game-side player record before the scene changes.
        GamePlayerInfo.localPlayer.playCharacterId = LocalPlayer.ins.selectedCharacter;
        GameManager.SetGameMode(_mode);

        PUiSuperBlind.ins.BringIn(gameObject);
        PSoundManager.ins.BGM_FadeOut();
        // The Game scene loads in the blind's completion callback, after auto refresh is turned
        // off.
        UiSceneBlind.ins.In_BringIn(false, () =>
        {
            MPay.ins.SetAutoRefresh(false);
            SceneManager.LoadScene("Game", LoadSceneMode.Single);
        });
    }



    /// <summary>
    /// Hides the panels of the given menu and waits 0.5 s, or 0.3 s for mode select. NULL and
    /// states without a case, such as INITLIZE, return at once.
    /// </summary>
    IEnumerator MenuDissMiss(State _menu)
    {
        if (_menu == State.NULL) { yield break; }

        switch (_menu)
        {
            case State.MainScene_Mode_Stage:
                yield return MenuDissMiss_Stage();
                break;
            case State.MainScene_Option:
                yield return MenuDissMiss_Option();
                break;
            case State.MainScene_Shop:
                yield return MenuDissMiss_Shop();
                break;
            case State.MainScene_Ranking:
                yield return MenuDissMiss_Rank();
                break;
            case State.MainScene_Gacha:
                yield return MenuDissMiss_Gacha();
                break;
            case State.MainScene_ModeSelect:
                yield return MenuDissMiss_Mode_Select();
                break;
            case State.MainScene_Mode_User:
                yield return MenuDissMiss_Mode_User();
                break;
        }
    }

    public static void Set_Menu_StartWith(State _target)
    {
        // Stored statically and read once by Menu_Call, which resets it to NULL.
        m_menu_startWith = _target;
    }

    public static void Clear_Menu_StartWith()
    {
        m_menu_startWith = State.NULL;
    }

    /// <summary>
    /// Clears the network login, player identity, payment info, the saved login backup and the
    /// PGoogleSigIn session, then loads Title.
    /// </summary>
    public void LogOut()
    {
        PUiSuperBlind.ins.BringIn(gameObject);
        NetManager.SetLogOut();
        LocalPlayer.ins.LogOut();
        MPay.ins.ClearInfo();
        BackupLoginInfo.Clear();
        PGoogleSigIn.ins.In_LogOut();
        SceneManager.LoadScene("Title", LoadSceneMode.Single);
    }

    IEnumerator MenuDissMiss_Option()
    {
        UiOption.ins.In_DissMiss();
        UiCategoryGuide.ins.In_DissMiss();
        yield return new WaitForSecondsRealtime(0.5f);
    }

    IEnumerator MenuDissMiss_Shop()
    {
        UiShop.ins.In_DissMiss();
        UiCategoryGuide.ins.In_DissMiss();
        UiTopMoney.ins.In_DissMiss();
        yield return new WaitForSecondsRealtime(0.5f);
    }
    IEnumerator MenuDissMiss_Rank()
    {
        UiRank.ins.In_DissMiss();
        UiCategoryGuide.ins.In_DissMiss();
        yield return new WaitForSecondsRealtime(0.5f);
    }
    IEnumerator MenuDissMiss_Gacha()
    {
        UiGacha.ins.In_DissMiss();
        UiCategoryGuide.ins.In_DissMiss();
        UiTopMoney.ins.In_DissMiss();
        yield return new WaitForSecondsRealtime(0.5f);
    }

    IEnumerator MenuDissMiss_Mode_Select()
    {
        // Mode select also hides UiStageInfo and uses a shorter 0.3 s wait.
        UiStageInfo.ins.In_DissMiss();
        UiCategoryGuide.ins.In_DissMiss();
        UiGameMode.ins.In_DissMiss();
        yield return new WaitForSecondsRealtime(0.3f);
    }

    IEnumerator MenuDissMiss_Mode_User()
    {
        UiCharacterSelect.ins.In_DissMiss();
        UiUserModeList.ins.In_DissMiss();
        UiCategoryGuide.ins.In_DissMiss();
        UiUserDominoDesc.ins.In_DissMiss();

        yield return new WaitForSecondsRealtime(0.5f);
    }

    IEnumerator MenuDissMiss_Stage()
    {
        UiStageInfo.ins.In_DissMiss();
        UiGameStagePack.ins.In_DissMiss();
        UiStageArrow.ins.In_DissMiss();
        UiCharacterSelect.ins.In_DissMiss();
        UiCategoryGuide.ins.In_DissMiss();
        UiTopMoney.ins.In_DissMiss();

        yield return new WaitForSecondsRealtime(0.5f);
    }

    void MenuBringInAfter(State _menu)
    {
        // Only the mode select menu has a follow-up, which is the daily reward check.
        if (_menu == State.MainScene_ModeSelect)
        {
            StartCoroutine(MenuBringInAfter_Mode());
        }
    }
    IEnumerator MenuBringInAfter_Mode()
    {
        // When today's daily reward has not been taken, both blinds cover the check request and
        // come down on any result. The reward popup appears only when the request succeeds.
        if (DailyReward.IsGainedToday_Daily() == false)
        {
            PUiSuperBlind.ins.BringIn(gameObject);
            UiNetConnecting.ins.BringIn(this);
            NetManager.Get().DailyReward_Check_Send((PResult _result) =>
            {
                PUiSuperBlind.ins.DissMiss(gameObject);
                UiNetConnecting.ins.DissMiss(this);
                if (_result.isSuccess)
                {
                    UiDailyReward.ins.In_BringIn();
                }
            });
        }

        yield return null;
    }

    public void MenuBringInAfter_Rank()
    {
        // Same pattern for the rank reward in UiRank's current viewMode. The popup depends on the
        // stored last rank reward check reporting a reward, not on isSuccess.
        if (DailyReward.IsGainedToday_Rank() == false)
        {
            PUiSuperBlind.ins.BringIn(gameObject);
            UiNetConnecting.ins.BringIn(this);
            NetManager.Get().Rank_Reward_Check_Send(UiRank.ins.viewMode, (PResult _result) =>
            {
                PUiSuperBlind.ins.DissMiss(gameObject);
                UiNetConnecting.ins.DissMiss(this);
                if (NetManager.last_rdata_rank_reward_check.HasReward())
                {
                    UiRankReward.ins.In_BringIn(UiRank.ins.viewMode);
                }
            });
        }
    }

    //-----------------------//
    //------------------ FSM
    FSM mFsm = new FSM();
}
