/*
 * Runs one play of the Game scene as a state machine on a PFSM component. Start either logs in
 * first (when no LocalPlayer exists) or goes straight to In_Initlize, and Co_Initlize then readies
 * the singletons, builds the PlayManager, background, music, decorations and HUD before entering
 * play. Play can switch back and forth with the mini game. In_GameEnd moves to game over, runs the
 * end routines and shows results, and the result step adds gold, sends the result to the server
 * and updates stored scores. Every public In_ method checks the current state first, so calls made
 * in the wrong state are ignored. The static gameMode picks Stage or User data at each step.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
    /// <summary>
    /// Counted lock for the mini game size-up; nothing in this class locks or reads it.
    /// </summary>
    public GameLock minigameSizeUpLock = new GameLock();

    public GamePlayerInfo mGamePlayerInfo = new GamePlayerInfo();
    /// <summary>
    /// Singleton set in Awake and cleared in OnDestroy.
    /// </summary>
    public static GameManager Ins { get; private set; }

    PFSM mFsm;

    
    /// <summary>
    /// When isTestMap is set, Co_Initlize takes the mode, chapter and stage from the test_ fields,
    /// Initlize_BackgroundPack uses test_background, and Start_Tutorial skips tutorials.
    /// </summary>
    public static bool isTestMap = false;
    public static int test_chapter = 1;
    public static int test_stage = 1;
    public static int test_background = 1;
    public static eModeList test_mode = eModeList.Stage;


	/// <summary>
	/// Updates GameInfo so PreviousScene holds the scene we came from, and creates the state
	/// machine that every later state check reads.
	/// </summary>
	private void Awake(){
        Application.targetFrameRate = 60;
        GameInfo.CurrentScene = SceneName.Game;
        Ins = this;
        mFsm = gameObject.AddComponent<PFSM>();
    }
    private void OnDestroy() {
        // Clears the singleton only if it still points here, so a newer GameManager's assignment
        // is not wiped.
        if (Ins == this) {
            Ins = null;
        }
        
        // Leaves the current state and kills every running tween without completing it, because
        // the scene's objects are being destroyed.
        mFsm.ForceOut();
        DG.Tweening.DOTween.KillAll(false);
    }

    /// <summary>
    /// Accepted only from play, result or mini game. Switching to GameScene_GoHome makes repeat
    /// calls fail the state check.
    /// </summary>
    public void In_GoHome()
    {
        State s = mFsm.currentState;
        if (
                s == State.GM_PLAY ||
                s == State.GM_SEND_GAME_RESULT ||
                s == State.MINI_GAME
            )
        {
            mFsm.ChangeState(State.GameScene_GoHome, ()=>StopAllCoroutines());
            Co_GoHome();
        }
    }

    /// <summary>
    /// Despite the name this is not a coroutine. The scene load runs in the blind's completion
    /// callback, so "Main" loads only after the blind has come in.
    /// </summary>
    void Co_GoHome()
    {
        
        // When leaving straight from the mini game, MiniGame1 is flagged with isIgnore_gameOver
        // before the scene goes away.
        if(mFsm.preState == State.MINI_GAME)
        {
            MiniGame1.ins.isIgnore_gameOver = true;
        }

        PUiSuperBlind.ins.BringIn(gameObject);
        UiSceneBlind.ins.In_BringIn(false, () =>
        {
            SceneManager.LoadScene("Main");
        }
        );
    }

    /// <summary>
    /// Returns early if already in the mini game. It pauses the heart timer, stops camera tracking
    /// and backs up the camera size, which In_Play restores on the way back.
    /// </summary>
    internal void In_MiniGame()
    {
        if(mFsm.currentState == State.MINI_GAME)
        {
            return;
        }
        mFsm.ChangeState(State.MINI_GAME);
        
        HeartTimer_Pause();
        PGameCam.Ins.dominoObjectTracker.Stop();
        
        DominoCameraZoom.Ins.BackupCurrentSize();
        DominoCameraZoom.Ins.In_Stop();

        MiniGame1.ins.Play();
        
    }

    /// <summary>
    /// Same blind-then-load sequence as Co_GoHome, but it reloads the "Game" scene.
    /// </summary>
    void Co_Retry()
    {
        if (mFsm.preState == State.MINI_GAME)
        {
            MiniGame1.ins.isIgnore_gameOver = true;
        }

        PUiSuperBlind.ins.BringIn(gameObject);
        UiSceneBlind.ins.In_BringIn(false, () =>
        {
            SceneManager.LoadScene("Game");
        }
        );
    }

    /// <summary>
    /// Only valid on the result screen. The next chapter and stage are written to the disk data and
    /// to LocalPlayer before the reload, so the new scene's Co_Initlize reads them.
    /// </summary>
    public void In_NextStage(int _nextChapter, int _nextStage)
    {
        State s = mFsm.currentState;
        if (
                s == State.GM_SEND_GAME_RESULT
            )
        {
            mFsm.ChangeState(State.GameScene_Retry, () => StopAllCoroutines());
            LocalPlayer.ins.localDisk.SetSelectedStage(_nextChapter, _nextStage);
            LocalPlayer.ins.localDisk.SetSelectedChapter(_nextChapter);
            LocalPlayer.ins.SetStage(_nextChapter, _nextStage);
            Co_Retry();
        }
    }

    public void In_Retry()
    {
        State s = mFsm.currentState;
        if (
               s == State.GM_PLAY ||
               s == State.GM_SEND_GAME_RESULT ||
               s == State.MINI_GAME
            )
        {
            mFsm.ChangeState(State.GameScene_Retry, () => StopAllCoroutines());
            Co_Retry();
        }
    }
    /// <summary>
    /// A null LocalPlayer means the scene was started directly, so it logs in first; otherwise it
    /// initialises at once.
    /// </summary>
    void Start()
    {
        if(LocalPlayer.ins == null)
        {
            In_EditorLogin();
        }
        else
        {
            In_Initlize();
        }
    }
    /// <summary>
    /// Forces User mode and picks the user map with key 1 from Chart_UserMap. It logs in with the
    /// locally backed-up credentials, and the callback calls In_Initlize whatever the login result.
    /// </summary>
    void In_EditorLogin()
    {

        
        SetGameMode(eModeList.User);
        

        Chart_Lng.Ready();
        Chart_Manager.IntilizeCommon();

        LocalPlayer.Ready();
        

        LocalPlayer.ins.selectedUserMapData = Chart_UserMap.dicData[1];

        SData_Login s = new SData_Login();
        BackupLoginInfo.LoadFromLocal();
        s.SetInfo(BackupLoginInfo.userCode, BackupLoginInfo.snsKind, BackupLoginInfo.snsKey);
        NetManager.Get().Login_Send(s, (PResult _result) =>
        {
            In_Initlize(); 
        });


    }
    /// <summary>
    /// Only runs from START, so initialisation happens at most once per scene.
    /// </summary>
    public void In_Initlize()
    {
        State s = mFsm.currentState;
        if (
                s == State.START
            )
        {
            mFsm.ChangeState(State.INITLIZE, ()=>StopAllCoroutines());
            StartCoroutine(Co_Initlize());
        }
    }

    /// <summary>
    /// From INITLIZE it starts the opening sequence. From MINI_GAME it restores the play view:
    /// background, backed-up camera size, camera follow, music and HUD.
    /// </summary>
    public void In_Play()
    {
        if(mFsm.currentState == State.INITLIZE)
        {
            mFsm.ChangeState(State.GM_PLAY, () => StopAllCoroutines());
            StartCoroutine(Co_Play());
        }else
        if (mFsm.currentState == State.MINI_GAME)
        {
            mFsm.ChangeState(State.GM_PLAY, () => StopAllCoroutines());

            PlayManager playManager = PlayManager.GetInstance(PlayerType.Local);

            BackgroundPack.ins.Show();
            DominoCameraZoom.Ins.SetTargetSizeByBackup();
            DominoCameraZoom.Ins.In_Play();
            PGameCam.Ins.FollowDominoObject(playManager);
            PGameCam.Ins.dominoObjectTracker.SetPosForTarget();
            PlayBGM();

            UiCombo.Ins.ScreenIn();
            UiBtnDash.ins.ScreenIn();
            UiMiniGameCoinGet.ins.In_DissMiss();

            // Only after the scene blind is dismissed does the heart timer resume and the next
            // pack of the last played object get hit, which restarts the chain.
            UiSceneBlind.ins.DissMiss(()=>
            {
                HeartTimer_Rusme();
                playManager.playerInfo.lastPlayObject.DominoPack.NextPack.HitManual();
            });
            
        }
    }

    /// <summary>
    /// Static, so it survives scene reloads. Only SetGameMode, the editor login path and test maps
    /// change it.
    /// </summary>
    public static eModeList gameMode { get; private set; }
    public static void SetGameMode (eModeList _mode)
    {
        gameMode = _mode;
    }

    /// <summary>
    /// Modes other than Stage and User play no music.
    /// </summary>
    void PlayBGM()
    {
        switch (gameMode)
        {
            case eModeList.Stage:
                BGMBox.ins.PlayFadeIn();
                break;
            case eModeList.User:
                bgmUserMode.PlayFadeIn();
                break;

        }
    }

    /// <summary>
    /// Music source for User mode; if it is unset, FindObject fills it from the scene.
    /// </summary>
    public BGMUserMode bgmUserMode;
    /// <summary>
    /// Creates the PlayManager and GamePlayEvent for the player type and initialises it. Stage mode
    /// uses the saved difficulty and selected chapter and stage, User mode always uses Hard with
    /// the user map's chapter and stage, and any other mode leaves it uninitialised.
    /// </summary>
    void PlayManagerSetting(PlayerType type, GamePlayerInfo _playerInfo)
    {
        PlayManager.MakeInstance(type);
        GamePlayEvent.MakeInstance(type);
        PlayManager playManager = PlayManager.GetInstance(type);
        if(gameMode == eModeList.Stage)
        {
            playManager.Initlize(_playerInfo, LocalPlayer.ins.localDisk.difficulty,gameMode, LocalPlayer.ins.selectedChapter, LocalPlayer.ins.selectedStage);
        }
        else
        if (gameMode == eModeList.User)
        {
            playManager.Initlize(_playerInfo, Difficulty.Hard, gameMode, LocalPlayer.ins.selectedUserMapData.chapter, LocalPlayer.ins.selectedUserMapData.stage);
        }
            
    }

    



    void FindObject()
    {
        if (bgmUserMode == null)
        {
            bgmUserMode = FindObjectOfType<BGMUserMode>();
        }
    }


   /// <summary>
   /// Set in In_GameEnd (true only when the game did not time out) and reset to false just before
   /// play starts in Co_Play.
   /// </summary>
   public bool isStageClear { get; private set; }
    bool m_isTimeOver = false;
    /// <summary>
    /// Once set, later In_GameEnd calls and pause requests are ignored.
    /// </summary>
    bool m_isGameOver = false;
    /// <summary>
    /// Filled by In_SendGameResult and read by In_SendGameResult_02 and ScoreUpdate, including when
    /// a failed send is retried.
    /// </summary>
    SData_GameResult mSdata_gameResult;
    /// <summary>
    /// Order matters: the singletons are readied first, then the PlayManager must exist before the
    /// background, decorations, effects, goal UI and dash button read from it or from the pipe
    /// root.
    /// </summary>
    IEnumerator Co_Initlize()
    {
        m_isTimeOver = false;
        m_isGameOver = false;
        FindObject();

        Chart_Manager.IntilizeCommon();
        LocalPlayer.Ready();

        PGameCam.Ins.Initlize();
        PUi.Ready();

        PGameSpeed.Ready();
        UiGameBlind.Ready();
        PBackKey.Ready();
        PUiSuperBlind.Ready();
        UiNetConnecting.Ready();
        UiSceneBlind.Ready();
        UiBackBlind.Ready();
        PSoundManager.Ready();
        UiExit.Ready();
        UiSetting.Ready();
        UiAsk.Ready();
        UiGetItem.Ready();
        
        PAdMob_Interstitial.ins.Load();
        UiSceneBlind.ins.In_BringIn(true);
        PUiSuperBlind.ins.BringIn(gameObject);
        // Waits one frame with the blinds up before creating tweens; SetTweensCapacity reserves
        // room for 500 tweeners and 50 sequences.
        yield return null;
        DG.Tweening.DOTween.SetTweensCapacity(500, 50);

        if (GamePlayerInfo.localPlayer == null)
        {
            GamePlayerInfo.MakeLocalPlayer();
        }

        // Test maps override the mode and selected stage before PlayManagerSetting reads them.
        if (isTestMap)
        {
            gameMode = test_mode;
            LocalPlayer.ins.SetStage(test_chapter, test_stage);
        }

        GuideBlinkIntegratedManagement.ins.Play();
        PlayManagerSetting(PlayerType.Local, GamePlayerInfo.localPlayer);
        
        Initlize_Stage();
        Initlize_BGM();
        Initlize_Deco();

        GameEffect.Ins.Initlize(DominoPipeRoot.Ins.makeDominoNumber);
        
        DominoCameraZoom.Ins.In_Initlize();
        
        UiSystemMessage.Ins.Init();
        
        UiGoal.Ins.Initlize(DominoPipeRoot.Ins.TotalPackCount);
        UiBtnDash.ins.Initlize();
        // The dash button's events go to the local PlayManager.
        UiBtnDash.ins.onDashCall += PlayManager.GetInstance(PlayerType.Local).OnDashCall;

        // Frees assets left over from loading and waits a frame before the HUD slides in.
        Resources.UnloadUnusedAssets();
        yield return null;

        UiBtnDash.ins.In_BringIn();
        GameBrake_Fog.Get().Play(PlayerType.Local);
        UiStage.ins.In_BringIn();
        UiGoal.Ins.In_BringIn();
        UiBtnOption.ins.In_BringIn();


        // The back key opens the pause menu through OnTryExit.
        PBackKey.Ins.SetOnQuit(OnTryExit);
        

        // The state is still INITLIZE here, so In_Play takes the Co_Play branch.
        In_Play();
    }

    void Initlize_Deco()
    {
        Initlize_Deco_Bat();
    }


    /// <summary>
    /// Walks the linked list of packs from the one after firstDominoPack until NextPack is null.
    /// Every Stick pack whose stick touches a domino gets a bat decoration parented to it at local
    /// origin with no rotation. The prefab is loaded once before the loop.
    /// </summary>
    void Initlize_Deco_Bat()
    {
        DominoPipeRoot pipeRoot = PlayManager.GetInstance(PlayerType.Local).pipeRoot;
        GameObject _res = Resources.Load<GameObject>("Domino/Deco/DominoDeco_Bat");

        for (DominoPack domino = pipeRoot.firstDominoPack.NextPack; domino != null; domino = domino.NextPack)
        {
            
            if (domino.dominoObject.dominoType == DominoType.Stick)
            {
               
                if (domino.DominoStick_unSafe.IsTouchDomino)
                {
                    GameObject batObject = Instantiate<GameObject>(_res, domino.transform);
                    batObject.transform.localPosition = Vector3.zero;
                    batObject.transform.localRotation = Quaternion.identity;
                    batObject.GetComponent<DominoDeco_Bat>().Initlize(domino, LocalPlayer.ins.selectedChapter);
                }
            }
        }
    }

    /// <summary>
    /// The background is set up first, then map skins are switched on or off.
    /// </summary>
    void Initlize_Stage()
    {
        Initlize_BackgroundPack();
        Initlize_MapSkin();
    }
    void Initlize_BGM()
    {
        switch (gameMode)
        {
            case eModeList.Stage:
                BGMBox.ins.LoadBgm(LocalPlayer.ins.selectedChapter);

                break;

            case eModeList.User:
                
                bgmUserMode.LoadBGM_Random();

                break;
        }
        
    }

    /// <summary>
    /// Each MapSkin_Base in the scene plays if the player owns its skin_code, otherwise it is
    /// stopped.
    /// </summary>
    void Initlize_MapSkin()
    {
        MapSkin_Base[] skins = FindObjectsOfType<MapSkin_Base>();

        foreach (MapSkin_Base skin in skins)
        {
            if (LocalPlayer.ins.inven_item2.HasItem(skin.skin_code))
            {
                skin.Play();
            }
            else
            {
                skin.Stop();
            }
        }
    }

    /// <summary>
    /// Any existing background is killed before a new one is set. Test maps return early with
    /// test_background; Stage mode uses the chapter as the id (chapter 2 gives Setting(2)), and
    /// every other mode uses the user map's background_id.
    /// </summary>
    void Initlize_BackgroundPack()
    {
        if (BackgroundPack.ins != null)
        {
            BackgroundPack.ins.Kill();
        }

        if (isTestMap)
        {
            BackgroundPack.Setting(test_background);
            return;
        }

        if (gameMode == eModeList.Stage)
        {
            BackgroundPack.Setting(LocalPlayer.ins.selectedChapter);
        }
        else
        {
            BackgroundPack.Setting(LocalPlayer.ins.selectedUserMapData.background_id);
        }


        
    }


    /// <summary>
    /// Each heart timer helper does nothing when the PlayManager has no heart timer. Pause is used
    /// when the mini game starts, Rusme on return to play, and AllStop at game end.
    /// </summary>
    void HeartTimer_Pause()
    {
        PlayManager pm = PlayManager.GetInstance(PlayerType.Local);
        if (pm.heartTimer != null)
        {
            pm.heartTimer.Pause();
        }
    }


    void HeartTimer_AllStop()
    {
        PlayManager pm = PlayManager.GetInstance(PlayerType.Local);
        if (pm.heartTimer != null)
        {
            pm.heartTimer.In_Stop();
        }
    }

    void HeartTimer_Rusme()
    {
        PlayManager pm = PlayManager.GetInstance(PlayerType.Local);
        if (pm.heartTimer != null)
        {
            pm.heartTimer.Resume();
        }
    }


    /// <summary>
    /// The opening sequence. The two one-second waits use scaled time, so they stretch if the game
    /// speed is lowered. The stage challenge screen appears only when no tutorial starts, and the
    /// PlayManager's play starts only after that screen has closed.
    /// </summary>
    IEnumerator Co_Play()
    {
        
        UiDeviceStaus.ins.In_BringIn();

        yield return new WaitForSeconds(1f);


        DominoRotationManager.Ins.In_Play();

        PlayManager playManager = PlayManager.GetInstance(PlayerType.Local);

        PGameCam.Ins.FollowDominoObject(playManager);

        PUiSuperBlind.ins.DissMiss(gameObject);
        UiSceneBlind.ins.DissMiss();

        PlayBGM();

        yield return new WaitForSeconds(1f);

        if (!Start_Tutorial())
        {
            yield return ShowStageChallenge();
        }
        
        
        isStageClear = false;
        PlayManager.GetInstance(PlayerType.Local).In_Play();


    }

    /// <summary>
    /// Tutorials run only in Stage mode outside test maps. The four are checked in order, and only
    /// the first one that reports HasTutorial is started, so it returns true for at most one.
    /// </summary>
    bool Start_Tutorial()
    {
        if (isTestMap)
        {
            return false;
        }

        if(gameMode != eModeList.Stage)
        {
            return false;
        }

        if (Tutorial_1.HasTutorial())
        {
            Tutorial_1.Ready();
            Tutorial_1.ins.In_Play();
            return true;
        }
        else if (Tutorial_2.HasTutorial())
        {
            Tutorial_2.Ready();
            Tutorial_2.ins.In_Play();
            return true;
        }
        else if (Tutorial_3.HasTutorial())
        {
            Tutorial_3.Ready();
            Tutorial_3.ins.In_Play();
            return true;
        }
        else if (Tutorial_4.HasTutorial())
        {
            Tutorial_4.Ready();
            Tutorial_4.ins.In_Play();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Holds the coroutine while the challenge UI is active, then swaps the blind for the compact
    /// challenge display.
    /// </summary>
    IEnumerator ShowStageChallenge()
    {
        UiGameBlind.ins.In_BringIn(this);

        StageChallenge.ins.SetMissionForSelect();

        UiStageChallenge.ins.In_BringIn();
        yield return new WaitWhile(() => UiStageChallenge.ins.IsActive());
        UiGameBlind.ins.In_DissMiss(this);

        UiStageChallengeSimple.ins.In_BringIn();
    }

    /// <summary>
    /// True only on a tutorial stage whose watched flag is not set; the flag key appends just the
    /// stage number, e.g. stage 3 gives the constant followed by "3".
    /// </summary>
    bool HasTutorial(int _selectedChapter, int _selectedStage)
    {
        if (!TutorialSystem.IsTutorialStage(_selectedChapter, _selectedStage))
        {
            return false;
        }

        string flagKey = Const.FLAG_STAGE_TUTORIAL_WATCHED + _selectedStage;

        return !LocalPlayer.ins.localDisk.HasFalg(flagKey);
    }

    /// <summary>
    /// Sets the watched flag only for chapter 1, stages 1 to 4; every other stage returns without
    /// writing.
    /// </summary>
    void WatchedTutorial(int _selectedChapter, int _selectedStage)
    {

        if(_selectedChapter != 1)
        {
            return;
        }

        if(_selectedStage < 1 || _selectedStage > 4)
        {
            return;
        }

        string flagKey = Const.FLAG_STAGE_TUTORIAL_WATCHED + _selectedStage;
        LocalPlayer.ins.localDisk.SetFlag(flagKey);
    }


    void OnTryExit()
    {
        PauseGame();
    }

    /// <summary>
    /// Ignored after game over or while any popup is open. The time scaler owned by this object
    /// stops the game, and the pause UI callback removes that adjuster before acting on the choice.
    /// </summary>
    public void PauseGame()
    {
        if (m_isGameOver) return;
        if (PPopupSystem.popupCount > 0) return;

        PGameSpeed.ins.GetTimeScaler(this).SetSpeed(0f);

        UiPause.ins.In_BringIn((PResult _r) =>
        {
            PGameSpeed.ins.RemoveTimeAdjuster(this);
            switch (_r.code)
            {
                // Home and Retry send the cancel analytics first; the navigation itself still
                // passes through the state checks in In_GoHome and In_Retry.
                case UiPause.RESULT_HOME:
                    GameAnalytics_Send_GameCancel();
                    In_GoHome();
                    break;
                case UiPause.RESULT_RETRY:
                    GameAnalytics_Send_GameCancel();
                    In_Retry();
                    break;
                case UiPause.RESULT_CONTINUE:
                    break;
               
            }
        });
    }

    public GamePlayerInfo CurrentPlayerInfo
    {
        get
        {
            return mGamePlayerInfo;
        }
    }

    


    public void UsePetEnergyPower()
    {
    }
    /// <summary>
    /// Pressing Space ends the local game through GameEnd_00.
    /// </summary>
    void OnGUI()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            PlayManager.GetInstance(PlayerType.Local).GameEnd_00();
        }
    }




    void GameAnalytics_Send_GameCancel()
    {



        switch (gameMode)
        {
            case eModeList.Stage:
                GameAnalytics.StageModeCancel(LocalPlayer.ins.selectedChapter, LocalPlayer.ins.selectedStage);

                break;
            case eModeList.User:
                GameAnalytics.UserModeCancel(LocalPlayer.ins.selectedUserMapData.chapter, LocalPlayer.ins.selectedUserMapData.stage);

                break;
        }



        

    }

    /// <summary>
    /// The success flag is the inverse of _timeOver.
    /// </summary>
    void GameAnalytics_Send_GameOver(bool _timeOver)
    {
        switch (gameMode)
        {
            case eModeList.Stage:
                GameAnalytics.StageModeEnd(!_timeOver, LocalPlayer.ins.selectedChapter, LocalPlayer.ins.selectedStage);

                break;
            case eModeList.User:
                GameAnalytics.UserModeEnd(!_timeOver, LocalPlayer.ins.selectedUserMapData.chapter, LocalPlayer.ins.selectedUserMapData.stage);

                break;
        }


        
    }

    /// <summary>
    /// The analytics event goes out before the state check. The state change, the game-over flag,
    /// the timer stops and the end routine happen only when the state is GM_PLAY. Out_GameEnd is
    /// passed to the state change.
    /// </summary>
    internal void In_GameEnd(bool _timeOver)
    {
        if (m_isGameOver) return;
        m_isTimeOver = _timeOver;

        if (!m_isTimeOver)
        {
            isStageClear = true;

        }
        else
        {
            isStageClear = false;
        }

        GameAnalytics_Send_GameOver(_timeOver);
        State s = mFsm.currentState;
        if (s == State.GM_PLAY)
        {
            
            mFsm.ChangeState(State.GM_GAME_OVER, Out_GameEnd);
            m_isGameOver = true;
            GuideBlinkIntegratedManagement.ins.Stop();
            HeartTimer_AllStop();
            StartCoroutine(In_GameEnd_02_Routine());
        }
    }

    void InActiveAllToy()
    {

        PlayManager.GetInstance(PlayerType.Local).InActiveAllToy();

    }

    /// <summary>
    /// A time-out shows the game-over banner for 1.5 s of real time, unaffected by the time scale.
    /// The HUD and toys are then removed, the BGM switches to clipResult, and the camera size is
    /// reset. A clear plays the GameCanvasViewer first and reaches the result step in its callback.
    /// </summary>
    IEnumerator In_GameEnd_02_Routine()
    {
        UiGameBlind.ins.In_BringIn(this);
        if (m_isTimeOver)
        {
            UiGameOver.ins.In_BringIn();
            yield return new WaitForSecondsRealtime(1.5f);
        }

        UiCombo.Ins.Hide();
        UiStage.ins.In_DissMiss();
        UiGoal.Ins.In_DissMiss();
        UiStageChallengeSimple.ins.In_DissMiss();
        UiDeviceStaus.ins.In_DissMiss();
        UiBtnOption.ins.In_DissMiss();
        UiLife.Ins.In_DissMiss();
        UiBtnDash.ins.In_DissMiss();

        InActiveAllToy();

        PSoundManager.ins.StopBGM();
        PSoundManager.ins.PlayBgmFade(clipResult);

        DominoCameraZoom.Ins.SetOriginalSize(false);

        if(m_isTimeOver)
        {
            StartCoroutine(In_GameEnd_03_Routine());
        }
        else
        {
            GameCanvasViewer.ins.Play(() =>
            {
                StartCoroutine(In_GameEnd_03_Routine());
            });
        }
        

    }
    /// <summary>
    /// Music played on the result screen by In_GameEnd_02_Routine.
    /// </summary>
    public AudioClip clipResult;


    /// <summary>
    /// Stage mode uses the saved difficulty, User mode is always Hard, and any other mode falls
    /// back to Easy.
    /// </summary>
    public static Difficulty GetDifficultyByMode()
    {
        switch (gameMode)
        {
            case eModeList.Stage:
                return LocalPlayer.ins.localDisk.difficulty;

                
            case eModeList.User:
                return Difficulty.Hard;
                
        }
        return Difficulty.Easy;
    }
    IEnumerator In_GameEnd_03_Routine()
    {
       
        
        
        // Stores the result inputs in the local player (difficulty, chapter-based coin, mini game
        // gold and challenge reward) before the result display reads them.
        GamePlayerInfo.localPlayer.SetGameResultData(GetDifficultyByMode(), GetCoinChapterBased(), MiniGame1.Get_Collected_Gold(),StageChallenge.ins.Get_Collected_Reward());
        UiResult.Ins.UpdateDisplay();
        UiTouchToSkip.ins.In_DissMiss();
    
        // Waits one frame after refreshing the display before the camera blind and result panel
        // come in.
        yield return null;
        CameraImageEffect.ins.In_Blind();
        
        UiResult.Ins.In_BringIn();
        UiGameBlind.ins.In_DissMiss(this);
        if (m_isTimeOver)
        {
            UiGameOver.ins.In_DissMiss();
        }
    }

    /// <summary>
    /// True only when a next stage exists and it is still locked. The ref call advances the local
    /// copies, e.g. if the last stage of chapter 1 rolls over to chapter 2's first stage, that
    /// stage is the one checked.
    /// </summary>
    bool HasNextStage_IsLock(int _chapter, int _stage)
    {
        if(!GameUtil.HasNextStage(_chapter, _stage))
        {
            return false;
        }

        GameUtil.FillNextCahpterStage(ref _chapter, ref _stage);

        if (LocalPlayer.ins.inven_chapter_stage.IsUnLock(_chapter, _stage))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Only on the game over screen. A failed ad shows its message and leaves the state unchanged,
    /// so the button can be used again; a successful one sends the result with the bonus.
    /// </summary>
    public void _UiResult_GainCoinWithAds()
    {
        if (mFsm.currentState == State.GM_GAME_OVER)
        {
            PUiSuperBlind.ins.BringIn(gameObject);
            PAds.ins.ShowAd((PResult _result) =>
            {
                PUiSuperBlind.ins.DissMiss(gameObject);
                if (!_result.isSuccess)
                {

                    UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes);
                }
                else
                {
                    In_SendGameResult(true);
                }

            });
        }




    }


    

    /// <summary>
    /// Sends the result without the ad bonus, again only from the game over screen.
    /// </summary>
    public void _UiResult_GainCoin()
    {
        if (mFsm.currentState == State.GM_GAME_OVER)
        {

                In_SendGameResult(false);
            

            

            
        }
    }

    /// <summary>
    /// Stage mode gives 10 per chapter (chapter 3 gives 30); User mode gives a fixed setting; any
    /// other mode gives 0.
    /// </summary>
    int GetCoinChapterBased()
    {
        switch (gameMode)
        {
            case eModeList.Stage:
                return LocalPlayer.ins.selectedChapter * 10;

            case eModeList.User:
                return GameSetting.USER_MODE_BASE_COIN;
                
        }
        return 0;
    }


    /// <summary>
    /// Moves to GM_SEND_GAME_RESULT first so a second tap fails the state check. The gold total,
    /// multiplied by the ad bonus constant when requested, is added to the local wallet before the
    /// server call. All fields are stored as strings and gem is always "0".
    /// </summary>
    void In_SendGameResult(bool _withAdsBonus)
    {
        if (mFsm.currentState == State.GM_GAME_OVER)
        {
            mFsm.ChangeState(State.GM_SEND_GAME_RESULT);

            int gold = GamePlayerInfo.localPlayer.gold_total;
            if (_withAdsBonus)
            {
                gold *= Const.ADS_BONUS_GAMERESULT;
            }


            LocalPlayer.ins.wallet.PlusGold(gold);
            mSdata_gameResult = new SData_GameResult();
            mSdata_gameResult.chapter = Get_Chapter_ByGameMode().ToString();
            mSdata_gameResult.stage = Get_Stage_ByGameMode().ToString();
            mSdata_gameResult.gem = "0";
            mSdata_gameResult.gold = gold.ToString();
            mSdata_gameResult.score = GamePlayerInfo.localPlayer.totalScore.ToString();

            mSdata_gameResult.type = Get_GameType_ByGameMode();


            mSdata_gameResult.char_code = GamePlayerInfo.localPlayer.playCharacterId.ToString();

            In_SendGameResult_02();
        }
    }

    /// <summary>
    /// Mode-based getters used to fill the result; modes other than Stage and User fall back to "0"
    /// or 0.
    /// </summary>
    string Get_GameType_ByGameMode()
    {
        switch (gameMode)
        {
            case eModeList.Stage:
                return NetCode.GAME_TYPE_STAGE;
                
            case eModeList.User:
                return NetCode.GAME_TYPE_USER;
                
        }

        return "0";
    }

    int Get_Stage_ByGameMode()
    {
        switch (gameMode)
        {
            case eModeList.Stage:


                return LocalPlayer.ins.selectedStage;

                
            case eModeList.User:
                return LocalPlayer.ins.selectedUserMapData.stage;
                
        }
        return 0;
    }

    int Get_Chapter_ByGameMode()
    {
        
        switch (gameMode)
        {
            case eModeList.Stage:
                return LocalPlayer.ins.selectedChapter;
                
            case eModeList.User:
                return LocalPlayer.ins.selectedUserMapData.chapter;
                
        }
        return 0;
    }

    /// <summary>
    /// Reads the score, chapter and stage strings from mSdata_gameResult, so it must run after
    /// In_SendGameResult has filled them; the score goes to the stage or user-map inventory by
    /// mode.
    /// </summary>
    void ScoreUpdate()
    {
        switch (gameMode)
        {
            case eModeList.Stage:
                LocalPlayer.ins.inven_chapter_stage.UpdateScore(mSdata_gameResult.score, mSdata_gameResult.chapter, mSdata_gameResult.stage);


                break;
            case eModeList.User:
                LocalPlayer.ins.inven_chapter_user.UpdateScore(mSdata_gameResult.score, mSdata_gameResult.chapter, mSdata_gameResult.stage);


                break;
        }
    }
    /// <summary>
    /// The server is told the game succeeded when it did not time out. On success the stored score
    /// is updated, the result menu opens and the gold parsed back from the saved string is shown.
    /// On failure the message's callback resends the same data, repeating until a send succeeds.
    /// </summary>
    private void In_SendGameResult_02()
    {

        PUiSuperBlind.ins.BringIn(gameObject);

        UiNetConnecting.ins.BringIn(this);
        bool isSuccess = !m_isTimeOver;

        

        NetManager.Get().GameResult_Send(mSdata_gameResult, isSuccess, (PResult _result) =>
        {
            UiNetConnecting.ins.DissMiss(this);

            PUiSuperBlind.ins.DissMiss(gameObject);
            if (_result.isSuccess)
            {
                ScoreUpdate();

                UiResult.Ins.Start_BringInMeneu();
                
                GetItemData d = GetItemData.Get(eItemCategory.Gold, 0, int.Parse(mSdata_gameResult.gold));
                UiGetItem.ins.In_BringIn(d, GameDesc.ItemGet_Reward(d), () => { });
            }
            else
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes, (AskResult _askResult) =>
                {
                    In_SendGameResult_02();
                });
            }

        });
    }


    /// <summary>
    /// Runs as the callback given to the GM_GAME_OVER state change, and stops the canvas viewer
    /// only if it exists.
    /// </summary>
    void Out_GameEnd()
    {
        if (GameCanvasViewer.ins != null)
        {
            GameCanvasViewer.ins.Stop();
        }

        

    }




}
