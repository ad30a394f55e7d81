/*
 * Runs the options panel. Awake registers the instance, initializes the open/close animations and
 * hides the panel. Initlize fills the sound, BGM, vibration, push, version and account displays,
 * and In_BringIn shows the panel with localized labels and registers the back key. Each toggle
 * button flips one setting and redraws only its own on/off pair of objects. The push toggle and
 * the version-tap request go to the server, with an input blocker and a connecting indicator shown
 * until the reply arrives.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class UiOption : MonoBehaviour
{
    public static UiOption ins { get; private set; }

    /// <summary>
    /// Tracks BRING_IN and DISS_MISS so that a repeated open or close call is ignored while the
    /// panel is already in that state.
    /// </summary>
    private FSM mFsm = new FSM();
    private PAnimRoot mAnimRoot;

    private Transform mBody;
    private UIPanel mPanel;


	public UILabel m_lbAccount;// 계정정보
    public UILabel lbVersion; // 버전정보

#region 설정 : 소리/ 진동 / 배경음 / 푸시알림

    public GameObject sound_on;
    public GameObject sound_off;
	public GameObject vibe_on;
	public GameObject vibe_off;
    public GameObject bgm_on;
    public GameObject bgm_off;
    /// <summary>
    /// Static, so the tap count is shared by every instance and lasts as long as the app runs. This
    /// class never resets it.
    /// </summary>
    public static int m_versionTouch = 0;
    #endregion
#region 푸시알림
    public GameObject m_push_on;
    public GameObject m_push_off;
#endregion
    private void Awake()
    {
        ins = this;

        mBody = transform.Find("Body");
        // Body is forced active so GetComponentInChildren, which skips inactive objects by
        // default, can find and initialize PAnimRoot before the panel itself is hidden at the end
        // of Awake.
        mBody.gameObject.SetActive(true);

        mAnimRoot = GetComponentInChildren<PAnimRoot>();
        mAnimRoot.Initlize();
        mPanel = GetComponent<UIPanel>();
        gameObject.SetActive(false);
    }
    private void OnDestroy()
    {
        // Clears the static reference only if it still points here, so destroying an older
        // instance does not wipe out a newer one.
        if (ins == this)
        {
            ins = null;
        }
    }

    /// <summary>
    /// Reads LocalPlayer, PSoundManager and NetManager login data, so those must be ready before
    /// this is called.
    /// </summary>
    public void Initlize()
    {
        UpdateSetting();
        Update_Version();
        Update_Account();
    }
    private void Update_Account()
    {
        m_lbAccount.text = LocalPlayer.ins.email;
    }

    private void Update_Version()
    {
        lbVersion.text = string.Format(MsgFixed.VERSION_X, "1.1.5");
    }

    private void UpdateSetting(){
        UpdateSetting_BGM();
        UpdateSetting_Sound();
        UpdateSetting_Vibration();
        UpdateSetting_PushAlram();
    }
    private void UpdateSetting_Sound()
    {
        // Exactly one of each on/off pair is active. The off object shows while effects are muted.
        sound_off.SetActive(PSoundManager.ins.muteEffect);
        sound_on.SetActive(!PSoundManager.ins.muteEffect);
    }
    private void UpdateSetting_Vibration()
    {
        vibe_on.SetActive(LocalPlayer.ins.localDisk.IsVibrationOn());
        vibe_off.SetActive(!LocalPlayer.ins.localDisk.IsVibrationOn());
    }
    private void UpdateSetting_BGM()
    {
        bgm_off.SetActive(PSoundManager.ins.muteBgm);
        bgm_on.SetActive(!PSoundManager.ins.muteBgm);
    }

    public void Btn_Sound_Toggle()
    {
        PSoundManager.ins.muteEffect = !PSoundManager.ins.muteEffect;
        UpdateSetting_Sound();
    }
    public void Btn_Vibration_Toggle()
    {
        // Reads the stored flag, writes its inverse and then redraws the pair from storage.
        if (LocalPlayer.ins.localDisk.IsVibrationOn())
        {
            LocalPlayer.ins.localDisk.SetVibration(false);
        }
        else
        {
            LocalPlayer.ins.localDisk.SetVibration(true);
        }

        UpdateSetting_Vibration();
    }
    public void Btn_Version(){
        m_versionTouch ++;
        // Only the third tap sends the request. The counter is never reset, so later taps pass 3
        // and do nothing.
        if(m_versionTouch == 3){
            CheatOn();
        }
    }

    void CheatOn(){
        // The blocker and indicator are keyed by gameObject and this, and CheatOn_Result dismisses
        // them with the same keys.
        PUiSuperBlind.ins.BringIn(gameObject);
        UiNetConnecting.ins.BringIn(this);
        NetManager.Get().Send_Cheat(CheatOn_Result);
    }

    void CheatOn_Result(PResult _result){
		PUiSuperBlind.ins.DissMiss(gameObject);
        UiNetConnecting.ins.DissMiss(this);
        
        // A failed reply shows nothing. Only success shows a notice.
        if (_result.isSuccess)
        {
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, Msg.SUCCESS, AskType.Yes, null);
        }
    }
    public void Btn_Push_Alarm_Toggle()
    {
        PUiSuperBlind.ins.BringIn(gameObject);
        UiNetConnecting.ins.BringIn(this);
        SData_Game_Preferences send = new SData_Game_Preferences();
        // Sends the inverse of the push flag from the last login data. After success the pair is
        // redrawn from last_rdata_login, not from the value sent.
        send.SetInfo(!NetManager.last_rdata_login.IsPushOn());

        NetManager.Get().Send_Game_Preferences(send,(_r) =>
        {
            PUiSuperBlind.ins.DissMiss(gameObject);
            UiNetConnecting.ins.DissMiss(this);
            if (_r.isSuccess)
            {
                UpdateSetting_PushAlram();

            }
            else
            {
                // On failure the server message is shown and the push pair is left as it was.
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _r.message, AskType.Yes, null);

            }
        });
    }
    private void UpdateSetting_PushAlram()
    {
        m_push_on.SetActive(NetManager.last_rdata_login.IsPushOn());
        m_push_off.SetActive(!NetManager.last_rdata_login.IsPushOn());
    }

    public void Btn_BGM_Toggle()
    {
        PSoundManager.ins.muteBgm = !PSoundManager.ins.muteBgm;
        UpdateSetting_BGM();
    }

    public void Btn_Contact()
    {
        ContactMail.SendContactMail();
    }

    public void Btn_ChangeLangue()
    {
        UiSelectLangue.ins.In_BringIn();
    }

    public void Btn_TermsOfService()
    {
        PopupWebView.FullWebView(GameSetting.GetUrlTermsOfService());
    }

    public void Btn_PrivacyPolicy()
    {
        PopupWebView.FullWebView(GameSetting.GetUrlPrivacyPolicy());
    }

    public void Btn_LogOut()
    {
        MainScene.ins.LogOut();
    }

    public void In_BringIn()
    {
        // StopAllCoroutines is passed to the state change, so a Co_DissMiss still waiting on its
        // animation can be stopped instead of hiding the reopened panel.
        if (mFsm.currentState != State.BRING_IN)
        {
            mFsm.ChangeState(State.BRING_IN, StopAllCoroutines);
            gameObject.SetActive(true);

            Update_BringIn();

            mAnimRoot.Play("BringIn");
            // The back handler is registered at this panel's depth and removed in Co_DissMiss.
            // On_Back goes to the mode/stage menu instead of closing this panel directly.
            PBackKey.Ins.AddOnClose(mPanel.depth, On_Back);
        }
    }

	#region 번역
	[Header("-번역 1")]
	public UILabel m_lng_bgm;
	public UILabel m_lng_soundEffect;
	public UILabel m_lng_vibrator;
	public UILabel m_lng_pushAlram;
	[Header("-번역 2")]
	public UILabel m_lng_account;
	public UILabel m_lng_serivceCenter;
	public UILabel m_lng_help;
	public UILabel m_lng_language;
	public UILabel m_lng_community;
	public UILabel m_lng_termsOfService;
	public UILabel m_lng_privacy;
	public UILabel m_lng_logOut;
    #endregion
    /// <summary>
    /// Labels are refilled from Msg on every open, so a language change made while the panel was
    /// closed is picked up.
    /// </summary>
    private void Update_BringIn(){
		m_lng_bgm.text = Msg.OPTION_BGM;
		m_lng_soundEffect.text = Msg.OPTION_SOUND_EFFECT;
		m_lng_vibrator.text = Msg.OPTION_VIBRATOR;
		m_lng_pushAlram.text = Msg.OPTION_PUSH_ALRAM;
		m_lng_account.text = Msg.OPTION_ACCOUNT;
		m_lng_serivceCenter.text = Msg.OPTION_SERVICE_CENTER;
		m_lng_help.text = Msg.OPTION_HELP;
		m_lng_language.text = Msg.OPTION_LANGUAGE;
		m_lng_community.text = Msg.OPTION_COMMUNITY;
		m_lng_termsOfService.text = Msg.OPTION_TERMS_OF_SERVICE;
		m_lng_privacy.text = Msg.OPTION_PRIVACY;
		m_lng_logOut.text = Msg.OPTION_LOGOUT;
    }

    public void In_DissMiss()
    {
        if (mFsm.currentState != State.DISS_MISS)
        {
            mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
            StartCoroutine(Co_DissMiss());
        }
    }
    private System.Collections.IEnumerator Co_DissMiss()
    {
        PBackKey.Ins.RemoveOnClose(On_Back);
        mAnimRoot.Play("DissMiss");
        // Waits in real time, unaffected by Time.timeScale, for the length of the close animation
        // before deactivating the panel.
        yield return new WaitForSecondsRealtime(mAnimRoot.GetLength("DissMiss"));
        gameObject.SetActive(false);
    }
    private void On_Back()
    {
        PUi.ins.PlayAudioClick();
        MainScene.ins.In_Menu_ModeOrStage();
    }

    public void Btn_Tutorial()
    {
        UiTutorial.Ready();
        UiTutorial.ins.In_BringIn();
    }
}
