/*
 * Drives the title scene's startup as a chain of methods, each of which calls the next from a
 * completion callback. Start enters the init state once, readies the shared UI and service
 * singletons, fades in and plays the title animation. After the tap-to-start prompt, the chain
 * downloads the language pack, signs in with Google and logs in to the server. It then checks
 * server state and version, initialises messaging, refreshes the token and loads shop, chapter,
 * character and item data. Finally it initialises purchasing and charts and loads the Main scene.
 * Each network step shows the connecting overlay keyed to this object and hides it in the
 * callback. A failure shows a message and repeats that same step when confirmed.
 */
using System.Collections;
using DG.Tweening;
using Firebase.Messaging;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleScene : MonoBehaviour
{
    /// <summary>
    /// Holds the startup state, so initialisation only begins from State.NONE.
    /// </summary>
    PFSM mFsm = null;
    public AudioClip clipBGM = null;
    /// <summary>
    /// Kept so that a retried server login resends exactly the same request.
    /// </summary>
    SData_Login mLastSData_login = null;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy only while it still points here, so destroying an
    /// older instance does not wipe a newer one.
    /// </summary>
    public static TitleScene Ins { get; private set; }

    public GameObject backgroundObject = null;
    public GameObject m_titleAnim = null;
    public GameObject m_effectSakura = null;

    void Awake()
    {
        // Both settings are application-wide and remain in effect after this scene unloads.
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        GameInfo.CurrentScene = SceneName.MapTool;
        Ins = this;
        mFsm = gameObject.AddComponent<PFSM>();
    }

    private void OnDestroy()
    {
        if (Ins == this)
            Ins = null;
    }

    void Start()
    {
        GameAnalytics.GameAppStart();
        In_01_Initlize();
    }

    void In_01_Initlize()
    {
        var si = mFsm.currentState;
        switch (si)
        {
            case State.NONE:
                // The state changes before Co_Initlize starts, so a second call finds a state
                // other than NONE and does nothing; the callback given here stops this component's
                // coroutines.
                mFsm.ChangeState(State.INITLIZE, () => {
                    StopAllCoroutines();
                });
                StartCoroutine(Co_Initlize());
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// A saved GOOGLE login goes straight to Google sign-in, and an unrecognised saved kind is
    /// cleared first. With no saved info, the selection path is taken, and that path also leads to
    /// Google sign-in.
    /// </summary>
    void In_Login()
    {
        BackupLoginInfo.LoadFromLocal();
        if (BackupLoginInfo.hasLoginInfo)
        {
            switch (BackupLoginInfo.snsKind)
            {
                case SnsType.GUEST:
                    break;
                case SnsType.KAKAO:
                    break;
                case SnsType.GOOGLE:
                    In_GoogleSigIn();
                    break;
                default:
                    BackupLoginInfo.Clear();
                    In_Login_Select();
                    break;
            }
            return;
        }

        In_Login_Select();
    }

    void In_Login_Select()
    {
        In_GoogleSigIn();
    }

    void In_ServerLogin(SData_Login _data)
    {
        mLastSData_login = _data;
        In_ServerLogin_01();
    }

    /// <summary>
    /// On success the user code from the response is saved locally, together with the SNS kind and
    /// key from the request. Local disk data is then loaded before the server-state check. On
    /// failure the user confirms and the stored request is resent.
    /// </summary>
    void In_ServerLogin_01()
    {
        UiNetConnecting.ins.BringIn(this);
        NetManager.Get().Login_Send(mLastSData_login, (_r) => {
            UiNetConnecting.ins.DissMiss(this);
            if (_r.isSuccess)
            {
                BackupLoginInfo.userCode = NetManager.last_rdata_login.user_code;
                BackupLoginInfo.snsKind = mLastSData_login.sns_kind;
                BackupLoginInfo.snsKey = mLastSData_login.sns_key;
                BackupLoginInfo.SaveLocal();
                LocalPlayer.ins.localDisk.LoadDataFromDisk();

                In_Check_ServerState();
            }
            else
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _r.message, AskType.Yes, _askResult => {
                    In_ServerLogin_01();
                });
            }
        });
    }

    void In_Check_ServerState()
    {
        // A closed server ends the chain: confirming the message reloads the Title scene from
        // scratch.
        if (NetManager.last_rdata_login.IsServerClosed())
        {
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, Msg.SERVER_IS_CLOSED, AskType.Yes, _askResult => {
                LoadTitleAgain();
            });
            return;
        }
        In_Version_Check();
    }

    void LoadTitleAgain()
    {
        SceneManager.LoadScene("Title");
    }

    void In_Version_Check()
    {
        // When a newer version exists, confirming opens the market link, and the chain does not
        // continue past this point.
        if (NetManager.last_rdata_login.HasNewVersion())
        {
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, Msg.NEW_VERSION_GO_DOWNLOAD, AskType.Yes, _askResult => {
                Application.OpenURL(AppSetting.MARKET_DOMIDOMI);
            });
            return;
        }
        In_Refresh_GoogleIdToken();
    }

    void In_Refresh_GoogleIdToken()
    {
        UiNetConnecting.ins.BringIn(this);
        // The initialisation result is not checked; the flow moves on to the token refresh either
        // way.
        PFCM.ins.Intlize(_r => {
            UiNetConnecting.ins.DissMiss(this);
            In_Refresh_GoogleIdToken_01();
        });
    }
    /// <summary>
    /// A failed refresh retries from In_Refresh_GoogleIdToken, so messaging initialisation runs
    /// again before the next refresh attempt.
    /// </summary>
    void In_Refresh_GoogleIdToken_01()
    {
        UiNetConnecting.ins.BringIn(this);
        NetManager.Get().Refresh_GoogleIdToken_Send( _r => {
            UiNetConnecting.ins.DissMiss(this);
            if (_r.isSuccess)
                In_Server_ShopList();
            else
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _r.message, AskType.Yes, _askResult => {
                    In_Refresh_GoogleIdToken();
                });
            }
        });
    }

    private void In_Server_ShopList()
    {
        UiNetConnecting.ins.BringIn(this);
        NetManager.Get().ShopList_Send(_r => {
            UiNetConnecting.ins.DissMiss(this);
            if (_r.isSuccess)
                In_Mpay_Login();
            else
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _r.message, AskType.Yes, _askResult => {
                    In_Server_ShopList();
                });
            }
        });
    }

    void In_Mpay_Login()
    {
        UiNetConnecting.ins.BringIn(this);
        // The result is not inspected; the nickname step follows regardless.
        NetManager.Get().MpayLogin_Send(_r => {
            UiNetConnecting.ins.DissMiss(this);
            In_MakeUserNickName();
        });
    }

    void In_MakeUserNickName()
    {
        // Players who already have a nickname skip the nickname UI entirely.
        if (LocalPlayer.ins.HasNickName())
        {
            In_Server_ChapterInfo();
            return;
        }

        UiNickName.ins.In_BringIn(() => {
            In_Server_ChapterInfo();
        });
    }

    void In_Server_ChapterInfo()
    {
        UiNetConnecting.ins.BringIn(this);
        NetManager.Get().ChapterInfo("1", _r => {
            UiNetConnecting.ins.DissMiss(this);
            if (_r.isSuccess)
                In_Server_UserMapInfo();
            else
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _r.message, AskType.Yes, _askResult => {
                    In_Server_ChapterInfo();
                });
              }
        });
    }

    /// <summary>
    /// Sends the ChapterInfo request with "2", only after the "1" request in In_Server_ChapterInfo
    /// has succeeded.
    /// </summary>
    void In_Server_UserMapInfo()
    {
        UiNetConnecting.ins.BringIn(this);
        NetManager.Get().ChapterInfo("2", _r => {
            UiNetConnecting.ins.DissMiss(this);
            if (_r.isSuccess)
                In_Server_GetCharacterList();
            else
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _r.message, AskType.Yes, _askResult => {
                    In_Server_UserMapInfo();
                });
            }
        });
    }

    void In_Server_GetCharacterList()
    {
        UiNetConnecting.ins.BringIn(this);
        NetManager.Get().GetCharacterList_Send(_r => {
            UiNetConnecting.ins.DissMiss(this);
            if (_r.isSuccess)
                In_Server_GetItemList();
            else
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _r.message, AskType.Yes, _askResult => {
                    In_Server_GetCharacterList();
                });
            }
        });
    }

    void In_Server_GetItemList()
    {
        UiNetConnecting.ins.BringIn(this);
        NetManager.Get().ItemList_Send(_r => {
            UiNetConnecting.ins.DissMiss(this);
            if (_r.isSuccess)
                In_IAP_Initlize();
            else
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _r.message, AskType.Yes, _askResult => {
                    In_Server_GetItemList();
                });
            }
        });
    }

    void In_IAP_Initlize()
    {
        UiNetConnecting.ins.BringIn(this);
        // Purchaser.Ready runs on every attempt, including retries, before Purchaser.ins is used.
        Purchaser.Ready();
        Purchaser.ins.Initlize(_r => {
            UiNetConnecting.ins.DissMiss(this);
            if (_r.isSuccess)
                In_16_ReadChart();
            else
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _r.message, AskType.Yes, _askResult => {
                    In_IAP_Initlize();
                });
            }
        });
    }

    /// <summary>
    /// An existing Google session skips the sign-in UI. A failed sign-in disconnects after the
    /// message and then tries again.
    /// </summary>
    void In_GoogleSigIn()
    {
        PGoogleSigIn.Ready();
        if (PGoogleSigIn.ins.isLogin)
        {
            In_GoogleSigIn_02();
            return;
        }

        UiNetConnecting.ins.BringIn(this);
        PGoogleSigIn.ins.In_Login(_result => {
            UiNetConnecting.ins.DissMiss(this);
            if (_result.isSuccess)
            {
                In_GoogleSigIn_02();
            }
            else
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes, _askResult => {
                    Loading_TitleScene_Again();
                });

            }
        });
    }

    void Loading_TitleScene_Again()
    {
        PGoogleSigIn.ins.Disconnect();
        In_GoogleSigIn();
    }

    /// <summary>
    /// Reuses the saved user code only when the saved login is Google with the same key as the
    /// current session. Otherwise the backup is cleared and "-1" is sent in place of a user code.
    /// </summary>
    private void In_GoogleSigIn_02()
    {
        var data = new SData_Login();
        if (BackupLoginInfo.hasLoginInfo)
        {
            if (BackupLoginInfo.IsSameInfo(SnsType.GOOGLE, PGoogleSigIn.ins.snsKey))
            {
                data.SetInfo(BackupLoginInfo.userCode, BackupLoginInfo.snsKind, BackupLoginInfo.snsKey);
            }
            else
            {
                BackupLoginInfo.Clear();
                data.SetInfo("-1", SnsType.GOOGLE, PGoogleSigIn.ins.snsKey);
            }
        }
        else
        {
            data.SetInfo("-1", SnsType.GOOGLE, PGoogleSigIn.ins.snsKey);
        }

        In_ServerLogin(data);
    }

    /// <summary>
    /// Common chart data is loaded here, the last step before switching to the Main scene.
    /// </summary>
    void In_16_ReadChart()
    {
        Chart_Manager.IntilizeCommon();
        In_GoStageScene();
    }

    void In_TapToStart()
    {
        // The callback hides the prompt before the language pack step begins.
        UiTapToStart.Ins.In_BringIn(()=> {
            UiTapToStart.Ins.In_DissMiss();
            In_Download_Lng();
        });
    }

    void In_Download_Lng()
    {
        // If a tutorial image bundle with the current language suffix is already held, the
        // download is skipped. Otherwise the old bundle is unloaded before the new one is fetched.
        if (ResourceManager.HasSameBundle(BundleType.TutorialImage,
            LocalLanguage.GetSuffix_Language()))
        {
            In_Login();
            return;
        }
        ResourceManager.UnLoadBundle(BundleType.TutorialImage);
        UiTitleProcessing.ins.In_BringIn(Msg.DOWNLOAD_LANGUAGE_PACK);
        string url = LocalLanguage.Get_CurrentLanguagePackURL();
        NetBundleDownloader.Get().StartDownload(url, 302, In_Download_Lng_Processing, In_Download_Lng_Finish);
    }

    void In_Download_Lng_Processing(float _processing)
    {
        // Progress arrives as 0..1 and is shown as a percentage with "00.0": 0.4567 becomes
        // "45.7%" and 0.05 becomes "05.0%".
        UiTitleProcessing.ins.In_BringIn(Msg.DOWNLOAD_LANGUAGE_PACK + (_processing * 100).ToString("00.0") + "%");
    }

    void In_Download_Lng_Finish(PResult _result, AssetBundle _bundle)
    {
        UiTitleProcessing.ins.In_DissMiss();

        if (_result.isSuccess)
        {
            // The bundle is registered under the same suffix that In_Download_Lng compares
            // against, so a later visit skips the download.
            ResourceManager.SetStatic_Bundle(BundleType.TutorialImage, _bundle, LocalLanguage.GetSuffix_Language());
            In_Login();
        }
        else
        {
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes, askResult => {
                In_Download_Lng();
            });
        }
    }

    void In_GoStageScene()
    {
        // The scene blind's completion callback is what loads Main, so the scene switches only
        // after that transition finishes.
        PUiSuperBlind.ins.BringIn(gameObject);
        PSoundManager.ins.BGM_FadeOut();
        UiSceneBlind.ins.In_BringIn(false, () => {
            SceneManager.LoadScene("Main");
        });
    }

    /// <summary>
    /// Every singleton is readied before any .ins access below. LocalPlayer is readied one frame
    /// later, and the blinds are dismissed after one more frame. In_Title starts only after both
    /// blinds have been dismissed.
    /// </summary>
    IEnumerator Co_Initlize()
    {
        Chart_Lng.Ready();
        PUi.Ready();
        MPay.Ready();
        PBackKey.Ready();
        PUiSuperBlind.Ready();
        UiNetConnecting.Ready();
        PFCM.Ready();
        PSoundManager.Ready();
        UiBackBlind.Ready();
        UiAsk.Ready();
        UiSceneBlind.Ready();
        MPay.ins.SetAutoRefresh(false);

        PSoundManager.ins.BGM_FadeIn(clipBGM);

        PUiSuperBlind.ins.BringIn(gameObject);
        UiSceneBlind.ins.In_BringIn(true, null);

        ShowBackground();

        yield return null;
        LocalPlayer.Ready();

        yield return null;

        UiSceneBlind.ins.DissMiss(() => {
            PUiSuperBlind.ins.DissMiss(gameObject);
            In_Title();
        });
    }

    void ShowBackground()
    {
        backgroundObject.SetActive(true);
        // Lowers the background by the camera's orthographic size, which is half the visible
        // height; with a size of 5 it sits at y = -5.
        backgroundObject.transform.localPosition = new Vector3(0, -PGameCam.Ins.Cam.orthographicSize, 0);
    }

    void In_Title()
    {
        StartCoroutine(Co_Title());
    }
    /// <summary>
    /// The waits use real time, so they ignore Time.timeScale. The effect appears 3.2 s in, and the
    /// tap prompt appears at 4.2 s.
    /// </summary>
    IEnumerator Co_Title()
    {
        m_titleAnim.SetActive(true);

        // 0.8초 늦게 타이틀 로고가 이동해서 자리 잡는다.
        yield return new WaitForSecondsRealtime(0.8f);

        // 2.4초 후 이펙트 부착됨.
        yield return new WaitForSecondsRealtime(2.4f);

        m_effectSakura.SetActive(true);

        yield return new WaitForSecondsRealtime(1.0f);

        In_TapToStart();
    }

    void Co_Initlize_()
    {

    }
}
