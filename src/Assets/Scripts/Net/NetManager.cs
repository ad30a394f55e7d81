/*
 * Sends each game request as JSON over HTTP and applies the server's answer to local player state.
 * A public *_Send method builds a request object and starts ServerInterctionRoutine with a
 * matching *_Parse method. The routine polls the request, then runs the parser on the response
 * text. The parser reads the numeric result code, updates LocalPlayer, MPay or the static
 * last_rdata_* caches, and marks the shared PResult as success or failure before the caller's
 * callback gets it. After any login response has been parsed, last_rdata_login holds user_code and
 * login_key, which later requests read. Each instance from Get destroys its own GameObject once
 * its routine finishes.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.Networking;
using System;

public class NetManager:MonoBehaviour
{
    /// <summary>
    /// Signature every *_Parse method follows: it fills the PResult passed in, rather than
    /// returning one, so ServerInterctionRoutine can hand that same object to the caller
    /// afterwards.
    /// </summary>
    delegate void Parsing_Delegate(PResult _result, string _serverData);


    /// <summary>
    /// Mode codes sent as strings. ChapterInfo branches on the literal values "1" and "2", the same
    /// values as RANK_MODE_STAGE and RANK_MODE_USER.
    /// </summary>
    public const string RANK_MODE_STAGE = "1";
    public const string RANK_MODE_USER = "2";
    public const string RANK_MODE_2X = "3";
    public const string RANK_MODE_INFINITY = "4";
    public const string RANK_MODE_REAL = "5";


    /// <summary>
    /// Assigned in Rank_Reward_Check_Parse before the result code is examined, so it holds the last
    /// response even when the check failed.
    /// </summary>
    static public RData_Rank_Reward_Check last_rdata_rank_reward_check;  // 보상 받았는지 Check _ 보내는거 RData_Login

    /// <summary>
    /// Replaced by Rank_Reward_Gain_Send just before sending, so it describes the most recent gain
    /// request whether or not a reply has arrived.
    /// </summary>
    static public SData_Rank_Reward_Gain last_send_rank_reward_gain;
    static public RData_PlayCount last_rdata_playCount;

    static public RData_Rank_Reward_Gain last_rdata_rank_reward_gain;

    static public RData_RankList last_rdata_rankList;
    static public RData_DailyReward_Gain last_rdata_dailyReward_gain;
    static public RData_Daily_Reward_Check last_rdata_daily_reward_check;


    static public RData_Gacha last_rdata_gacha;
    /// <summary>
    /// Written by BuyChapter_Send and read by BuyChapter_Parse to know which chapter and stage to
    /// unlock. Because it is static, a later BuyChapter_Send overwrites it for every instance.
    /// </summary>
    static SData_BuyChapter m_last_sdata_buyChapter;

    /// <summary>
    /// Assigned on every login response, success or failure. SetNickName_Send,
    /// GetCharacterList_Send, the BuyJem and BuyChapter sends, ShopList_Send and
    /// Parse_Game_Preferences dereference it, so one login response must have been parsed before
    /// any of them runs.
    /// </summary>
    static public RData_Login last_rdata_login;
    static public RData_SetNickName last_rdata_setNickName;
    static public RData_GameResult last_rdata_gameResult;
    static public RData_GetChapterInfo last_rdata_chapterInfo_stageMode;
    static public RData_GetChapterInfo last_rdata_chapterInfo_userMode;

    /// <summary>
    /// Set to true by parsers that receive code 9. Nothing in this class sets it back to false.
    /// </summary>
    static public bool isBanAnotherDeviceOn = false;   // 다른기기에서 로그인 했을 경우, 이 flag를 On 한다. 최초 서버 통신 성공시 이 flag 판정 여부를 체크한다.

    /// <summary>
    /// Becomes true only when Login_Parse sees result "1" or "2". SetLogOut is the only way to make
    /// it false again.
    /// </summary>
    static public bool isLogin { get; private set; }
    static public void SetLogOut()
    {
        isLogin = false;
    }

    /// <summary>
    /// Creates a fresh GameObject carrying a new NetManager on every call. Callers are expected to
    /// start one request on it, because the routine destroys that GameObject when it finishes.
    /// </summary>
    static public NetManager Get()
    {
        return new GameObject(nameof(NetManager))
            .AddComponent<NetManager>();
    }


    /// <summary>
    /// The request is serialized immediately, so later changes to _data do not affect what is sent.
    /// </summary>
    public void Login_Send(SData_Login _data, Action<PResult> _result)
    {
        StartCoroutine(ServerInterctionRoutine(
                        eServerTarget.DOMIDOMI,
                        JsonUtility.ToJson(_data),
                        _result,
                        Login_Parse));

    }

    public void Send_Game_Preferences(SData_Game_Preferences _sdata, Action<PResult> _onFinish)
    {
        StartCoroutine(ServerInterctionRoutine(eServerTarget.DOMIDOMI, JsonUtility.ToJson(_sdata), _onFinish, Parse_Game_Preferences));
    }

    /// <summary>
    /// On code 1 this inverts the push flag stored in last_rdata_login instead of reading a value
    /// from the response. Each successful call therefore flips the state once: on becomes off, off
    /// becomes on.
    /// </summary>
    void Parse_Game_Preferences(PResult _result, string _jsonData)
    {
        var _rdata = JsonUtility.FromJson<RData_Game_Preferences>(_jsonData);
        _rdata.Parse();

        bool _suscc = false;
        string _msg = null;
        // Parse() must run before this switch because result_int is read here rather than the raw
        // result string.
        switch (_rdata.result_int)
        {
            case 1:   // 성공
                _suscc = true;

                // 푸쉬 설정 전환
                last_rdata_login.SetPushState(!last_rdata_login.IsPushOn());
                break;

            case 0:   // 실패
                _suscc = false;
                _msg = _rdata.message;
                break;

            default:
                _suscc = false;
                _msg = string.Format(Msg.NETWORK_UNKNOWN_FAIL_X, _rdata.result_int);
                break;
        }

        if (_suscc)
            _result.SetSuccess(_rdata.result_int);
        else
            _result.SetFail(ResultType.Server, _rdata.result_int, _msg);
    }

    /// <summary>
    /// Result "1" and result "2" take the same path. Both copy nickname, gold, gem and user code
    /// into LocalPlayer, set the server time and mark the session logged in. "0" fails with a
    /// generic message. Any other value is formatted into the unknown-failure text.
    /// </summary>
    void Login_Parse(PResult _result, string _jsonData)
    {
        last_rdata_login = JsonUtility.FromJson<RData_Login>(_jsonData);

        // Compared as a string, so a value such as "01" falls to default rather than matching "1".
        switch (last_rdata_login.result)
        {
            case "0":   // 실패
                _result.SetFail(ResultType.Server, last_rdata_login.GetResultCode(), Msg.NET_ERR_UNKNOWN);
                break;
            case "1":   // 신규
            case "2":   // 기존유저
                LocalPlayer.ins.SetNickname(last_rdata_login.nick_name);
                LocalPlayer.ins.wallet.SetGold(last_rdata_login.gold);
                LocalPlayer.ins.wallet.SetJem(last_rdata_login.gem);
                LocalPlayer.ins.SetUserCode(last_rdata_login.user_code);
                LocalPlayer.ins.SetSelectedCharacterByLocalDist(); // 혹시 몰라서 추가
                PRealDate.SetTimeFromServer(last_rdata_login.time);
                isLogin = true;


                // 보상이 있을 수도 있으니 _result
                _result.SetSuccess(last_rdata_login.GetResultCode(), last_rdata_login);
                break;
            default:
                _result.SetFail(ResultType.Server, last_rdata_login.GetResultCode(), string.Format(Msg.NETWORK_UNKNOWN_FAIL_X, last_rdata_login.result));
                break;
        }

    }

    public void SetNickName_Send(SData_SetNickName _data, Action<PResult> _result)
    {
        // Overwrites any user_code the caller set with the one from the last login response.
        _data.user_code = last_rdata_login.user_code;
        StartCoroutine(ServerInterctionRoutine(eServerTarget.DOMIDOMI, JsonUtility.ToJson(_data), _result, SetNickName_Parse));
    }
    void SetNickName_Parse(PResult _result, string _jsonData)
    {
        last_rdata_setNickName = JsonUtility.FromJson<RData_SetNickName>(_jsonData);

        bool _suscc = false;
        // Parsed before the switch so the same number goes into both success and failure results.
        // A non-numeric result throws here, before the PResult is set.
        int _resultCode = int.Parse(last_rdata_setNickName.result);
        string _msg = null;

        switch (last_rdata_setNickName.result)
        {
            case "1":   // 성공
                _suscc = true;
                break;
            case "2":   // 닉네임 중복
                _suscc = false;
                _msg = Msg.NET_ERR_NICKNAME_ALRAEDY;
                break;
            case "0":   // 알수없는 이유로 실패
            default:    // 알수없는 이유로 실패
                _suscc = false;
                _msg = string.Format(Msg.NETWORK_UNKNOWN_FAIL_X, _resultCode);
                break;
        }

        if (_suscc)
            _result.SetSuccess(_resultCode, last_rdata_setNickName);
        else
            _result.SetFail(ResultType.Server, _resultCode, _msg);
    }

    /// <summary>
    /// Builds the request from the BackupLoginInfo statics and sends it to the MPAY target, which
    /// the routine sends with PUT instead of POST.
    /// </summary>
    public void MpayLogin_Send(Action<PResult> _onFinish)
    {
        var _sdata = new SData_Mpay_Login();
        _sdata.SetSnsKind(BackupLoginInfo.snsKind);
        _sdata.sns_key = BackupLoginInfo.snsKey;

        base.StartCoroutine(ServerInterctionRoutine(
            eServerTarget.MPAY,
            JsonUtility.ToJson(_sdata),
            _onFinish,
            MpayLogin_Parse));       //async signal. 끝나건 말건 실행된다.
    }

    public void Mpay_Refresh_Balance_Send(Action<PResult> _onFinish)
    {
        var _sdata = new SData_Mpay_Refresh_Balance();
        _sdata.mno = MPay.ins.mno;

        base.StartCoroutine(ServerInterctionRoutine(
            eServerTarget.MPAY,
            JsonUtility.ToJson(_sdata),
            _onFinish,
            Mpay_Refresh_Balance_Parse));        
    }
    /// <summary>
    /// Code 1 copies balance and market price into MPay. Code 2 clears MPay info and fails with a
    /// null message. Code 0 and unknown codes also clear the info, so no stale balance survives a
    /// failed refresh.
    /// </summary>
    void Mpay_Refresh_Balance_Parse(PResult _result, string _jsonData)
    {
        var _rdata = JsonUtility.FromJson<RData_Mpay_Refresh_Balance>(_jsonData);

        bool _suscc = false;
        int _resultCode = int.Parse(_rdata.result);
        string _msg = null;

        switch (_resultCode)
        {
            case 1:   // 성공
                _suscc = true;

                // 금액정보 갱신           
                MPay.ins.SetBalance(_rdata.balance);
                MPay.ins.SetMarketPrice(_rdata.market_price);
                break;
            case 2:   // 미가입자
                _suscc = false;

                // 혹시 로컬에 남아있을까봐 초기화한다.
                MPay.ins.ClearInfo();
                break;
            case 0:   // 알수없는 이유로 실패
            default:    // 알수없는 이유로 실패            
                _suscc = false;

                // 로컬에 남아있으면 안됨
                MPay.ins.ClearInfo();
                _msg = string.Format(Msg.NETWORK_UNKNOWN_FAIL_X, _resultCode);
                break;
        }

        if (_suscc)
            _result.SetSuccess(_resultCode);
        else
            _result.SetFail(ResultType.Server, _resultCode, _msg);
    }

    /// <summary>
    /// Code 1 stores the whole response in MPay. Code 2 fails with the need-account message. Other
    /// codes fail with the server's message. Every failing path calls ClearInfo.
    /// </summary>
    void MpayLogin_Parse(PResult _result, string _jsonData)
    {
        var _rdata = JsonUtility.FromJson<RData_Mpay_Login>(_jsonData);

        bool _suscc = false;
        int _resultCode = int.Parse(_rdata.result);
        string _msg = null;

        switch (_resultCode)
        {
            case 1:   // 성공
                _suscc = true;

                MPay.ins.SetUserInfo(_rdata);
                break;
            case 2:   // 미가입자
                _suscc = false;

                _msg = Msg.ERR_MPAY_NEED_ACOUNT;

                // 혹시 클라에 남아있다면, 초기화한다.
                MPay.ins.ClearInfo();
                break;
            case 0:   // 알수없는 이유로 실패
            default:    // 알수없는 이유로 실패            
                _suscc = false;
                _msg = _rdata.message;

                // 혹시 클라에 남아있다면, 초기화한다.
                MPay.ins.ClearInfo();
                break;
        }

        if (_suscc)
            _result.SetSuccess(_resultCode);
        else
            _result.SetFail(ResultType.Server, _resultCode, _msg);
    }

    /// <summary>
    /// _mode is not used in the request. SData_Rank_Reward_Check.SetInfo fills every field.
    /// </summary>
    public void Rank_Reward_Check_Send(eModeList _mode, Action<PResult> _onFinish)
    {
        var _sdata = new SData_Rank_Reward_Check();
        _sdata.SetInfo();

        StartCoroutine(ServerInterctionRoutine(eServerTarget.DOMIDOMI, JsonUtility.ToJson(_sdata), _onFinish, Rank_Reward_Check_Parse));
    }

    void Rank_Reward_Check_Parse(PResult _result, string _jsonData)
    {
        var _rdata = JsonUtility.FromJson<RData_Rank_Reward_Check>(_jsonData);

        last_rdata_rank_reward_check = _rdata;

        _rdata.Parse();

        bool _suscc = false;
        string _msg = null;
        // Code 9 fails the call and also raises isBanAnotherDeviceOn so other code can react to a
        // login from another device.
        switch (_rdata.result_int)
        {
            case 1:   // 신규입장, 정상입장
                _suscc = true;
                break;
            case 2:   // 이미 보상받음
                _suscc = false;
                _msg = Msg.ERR_RANK_ALREADY_REWARD_GAIN;
                break;

            case 9:   // 다른기기에서 재로그인하여 강제이동 됐음
                _suscc = false;
                isBanAnotherDeviceOn = true;
                _msg = Msg.NET_ERR_ANOTHER_DEVICE_LOGIN;
                break;

            case 0:   // 알수없는 이유로 실패
            default:    // 알수없는 이유로 실패            
                _suscc = false;
                _msg = _rdata.message;
                break;
        }

        if (_suscc)
            _result.SetSuccess(_rdata.result_int);
        else
            _result.SetFail(ResultType.Server, _rdata.result_int, _msg);
    }

    public void RankList_Send(string _mode, Action<PResult> _onFinish)
    {
        var _sdata = new SData_RankList();
        _sdata.SetInfo(_mode);

        StartCoroutine(ServerInterctionRoutine(eServerTarget.DOMIDOMI, JsonUtility.ToJson(_sdata), _onFinish, RankList_Parse));
    }

    /// <summary>
    /// Stores the request in a static before sending, so other code can read which mode the last
    /// gain was for.
    /// </summary>
    public void Rank_Reward_Gain_Send(string _mode, Action<PResult> _onFinish)
    {
        last_send_rank_reward_gain = new SData_Rank_Reward_Gain();
        last_send_rank_reward_gain.SetInfo(_mode);

        StartCoroutine(ServerInterctionRoutine(eServerTarget.DOMIDOMI, JsonUtility.ToJson(last_send_rank_reward_gain), _onFinish, Rank_Reward_Gain_Parse));
    }

    public void PlayCount(string _mode, Action<PResult> _onFinish)
    {
        var _sdata = new SData_PlayCount();
        _sdata.SetInfo(_mode);

        StartCoroutine(ServerInterctionRoutine(eServerTarget.DOMIDOMI, JsonUtility.ToJson(_sdata), _onFinish, PlayCount_Parse));
    }

    /// <summary>
    /// Public, unlike most parsers, but it only runs with the PResult the routine supplies. It
    /// caches the response in last_rdata_playCount before checking the code.
    /// </summary>
    public void PlayCount_Parse(PResult _result, string _jsonData)
    {
        var _rdata = JsonUtility.FromJson<RData_PlayCount>(_jsonData);

        last_rdata_playCount = _rdata;

        _rdata.Parse();

        bool _suscc = false;
        string _msg = null;
        switch (_rdata.result_int)
        {
            case 1:   // 성공
                _suscc = true;
                break;
            case 0:   // 알수없는 이유로 실패
            default:    // 알수없는 이유로 실패            
                _suscc = false;
                _msg = _rdata.message;
                break;
        }

        if (_suscc)
            _result.SetSuccess(_rdata.result_int);
        else
            _result.SetFail(ResultType.Server, _rdata.result_int, _msg);
    }
    /// <summary>
    /// 랭크보상 습득
    /// </summary>
    /// <param name="_result"></param>
    /// <param name="_jsonData"></param>
    void Rank_Reward_Gain_Parse(PResult _result, string _jsonData)
    {
        var _rdata = JsonUtility.FromJson<RData_Rank_Reward_Gain>(_jsonData);

        last_rdata_rank_reward_gain = _rdata;

        _rdata.Parse();

        bool _suscc = false;
        string _msg = null;
        switch (_rdata.result_int)
        {
            case 1:   // 신규입장, 정상입장
                _suscc = true;
                
                // 보상 추가
                LocalPlayer.ins.wallet.PlusMoney(_rdata.GetRewardCategory(), _rdata.GetRewardValue());

                // UI 업데이트
                DailyReward.UpdateGainDay_Rank();
                break;
            case 2:   // 이미 보상받음
                _suscc = false;
                _msg = Msg.ERR_RANK_ALREADY_REWARD_GAIN;

                // UI 업데이트
                DailyReward.UpdateGainDay_Rank();
                break;
            case 3:   // 보상 처리중
                _suscc = false;
                _msg = Msg.ERR_RANK_CALCULATING;
               
                break;

            case 9:   // 다른기기에서 재로그인하여 강제이동 됐음
                _suscc = false;
                isBanAnotherDeviceOn = true;
                _msg = Msg.NET_ERR_ANOTHER_DEVICE_LOGIN;
                break;

            case 0:   // 알수없는 이유로 실패
            default:    // 알수없는 이유로 실패            
                _suscc = false;
                _msg = _rdata.message;
                break;
        }

        if (_suscc)
            _result.SetSuccess(_rdata.result_int);
        else
            _result.SetFail(ResultType.Server, _rdata.result_int, _msg);
    }
    void Push_DumiRank()
    {
        RData_RankList_Rank _temp = null;

        _temp = new RData_RankList_Rank();
        _temp.nick_name = "4등일껄";
        _temp.rank = "5";
        _temp.score = "934526";
        last_rdata_rankList.rank_list.Insert(0, _temp);

        _temp = new RData_RankList_Rank();
        _temp.nick_name = "3등일껄";
        _temp.rank = "3";
        _temp.score = "9934526";
        last_rdata_rankList.rank_list.Insert(0, _temp);

        _temp = new RData_RankList_Rank();
        _temp.nick_name = "2등일껄";
        _temp.rank = "2";
        _temp.score = "99326";
        last_rdata_rankList.rank_list.Insert(0, _temp);

        _temp = new RData_RankList_Rank();
        _temp.nick_name = "1등일껄";
        _temp.rank = "1";
        _temp.score = "9996596";
        last_rdata_rankList.rank_list.Insert(0, _temp);
    }
    /// <summary>
    /// Code 0 shows the server's own message. Unknown codes show the formatted generic text. The
    /// parsed list stays in last_rdata_rankList for the caller in every case.
    /// </summary>
    void RankList_Parse(PResult _result, string _jsonData)
    {
        last_rdata_rankList = JsonUtility.FromJson<RData_RankList>(_jsonData);

        bool _suscc = false;
        // int.Parse throws on a non-numeric result before the switch, so the callback receives
        // nothing from this parser in that case.
        int _resultCode = int.Parse(last_rdata_rankList.result);
        string _msg = null;
        switch (_resultCode)
        {
            case 1:   // 성공
                _suscc = true;
                break;
            case 0:   // 실패
                _suscc = false;
                _msg = last_rdata_rankList.message;
                break;
            default:    // 알수없는 이유로 실패            
                _suscc = false;
                _msg = string.Format(Msg.NETWORK_UNKNOWN_FAIL_X, _resultCode);
                break;
        }

        if (_suscc)
            _result.SetSuccess(_resultCode);
        else
            _result.SetFail(ResultType.Server, _resultCode, _msg);
    }
    public void DailyReward_Gain_Send(Action<PResult> _onFinish)
    {
        var _sdata = new SData_Daily_Reward_Gain();
        _sdata.SetInfo();

        StartCoroutine(ServerInterctionRoutine(eServerTarget.DOMIDOMI, JsonUtility.ToJson(_sdata), _onFinish, DailyReward_Gain_Parse));
    }

    void DailyReward_Gain_Parse(PResult _result, string _jsonData)
    {
        var _rdata = JsonUtility.FromJson<RData_DailyReward_Gain>(_jsonData);

        last_rdata_dailyReward_gain = _rdata;

        _rdata.Parse();

        bool _suscc = false;
        string _msg = null;
        switch (_rdata.result_int)
        {
            case 1:   // 보상지급성공
                _suscc = true;

                // 보상 지급
                LocalPlayer.ins.wallet.PlusMoney(_rdata.reward_gem_int, _rdata.reward_gold_int);

                // UI 업데이트
                DailyReward.UpdateGainDay_Daily();
                break;
            case 2:   // 이미 지급받은 유져
                _suscc = false;
                _msg = Msg.ERR_RANK_ALREADY_REWARD_GAIN;

                // UI 업데이트
                DailyReward.UpdateGainDay_Daily();
                break;
            case 9:   // 다른기기에서 재로그인하여 강제이동 됐음
                _suscc = false;
                isBanAnotherDeviceOn = true;
                _msg = Msg.NET_ERR_ANOTHER_DEVICE_LOGIN;
                break;
            case 0:   // 알수없는 이유로 실패
                _suscc = false;
                _msg = _rdata.message;
                break;
            default:    // 알수없는 이유로 실패   
                _suscc = false;
                _msg = string.Format(Msg.NETWORK_UNKNOWN_FAIL_X, _rdata.result_int);
                break;
        }

        if (_suscc)
            _result.SetSuccess(_rdata.result_int);
        else
            _result.SetFail(ResultType.Server, _rdata.result_int, _msg);
    }

    public void DailyReward_Check_Send(Action<PResult> _onFinish)
    {
        var _sdata = new SData_DailyReward_Check();
        _sdata.SetInfo();

        StartCoroutine(ServerInterctionRoutine(eServerTarget.DOMIDOMI, JsonUtility.ToJson(_sdata), _onFinish, DailyReward_Check_Parse));
    }
    /// <summary>
    /// Code 2 refreshes the daily-reward UI as already taken but still reports failure. Code 9 sets
    /// the other-device flag. 0 uses the server message. Any other code uses the formatted unknown
    /// text.
    /// </summary>
    public void DailyReward_Check_Parse(PResult _result, string _jsonData)
    {
        var _rdata = JsonUtility.FromJson<RData_Daily_Reward_Check>(_jsonData);

        last_rdata_daily_reward_check = _rdata;

        _rdata.Parse();

        bool _suscc = false;
        string _msg = null;
        switch (_rdata.result_int)
        {
            case 1:   // 신규입장, 정상입장
                _suscc = true;
                break;
            case 2:   // 이미 함
                _suscc = false;
                _msg = Msg.ERR_RANK_ALREADY_REWARD_GAIN;

                // UI 업데이트
                DailyReward.UpdateGainDay_Daily();
                break;
            case 9:   // 다른기기에서 재로그인하여 강제이동 됐음
                _suscc = false;
                isBanAnotherDeviceOn = true;
                _msg = Msg.NET_ERR_ANOTHER_DEVICE_LOGIN;
                break;

            case 0:   // 실패
                _suscc = false;
                _msg = _rdata.message;
                break;
            default:
                _suscc = false;
                _msg = string.Format(Msg.NETWORK_UNKNOWN_FAIL_X, _rdata.result_int);
                break;
        }

        if (_suscc)
            _result.SetSuccess(_rdata.result_int);
        else
            _result.SetFail(ResultType.Server, _rdata.result_int, _msg);
    }

    public void Gacha_Send(Action<PResult> _onFinish)
    {
        var _sdata = new SData_Gacha();
        _sdata.SetInfo();

        StartCoroutine(ServerInterctionRoutine(eServerTarget.DOMIDOMI, JsonUtility.ToJson(_sdata), _onFinish, Gacha_Parse));
    }

    /// <summary>
    /// This parser uses resultInt, itemCodeInt and valueInt, which Parse() must fill first. On
    /// success, gold is charged locally by the fixed GACHA_GOLD amount, not by a server value. The
    /// item category comes from looking up the item code in Chart_Gacha.
    /// </summary>
    void Gacha_Parse(PResult _result, string _jsonData)
    {
        var _rdata = JsonUtility.FromJson<RData_Gacha>(_jsonData);

        last_rdata_gacha = _rdata;

        _rdata.Parse();

        bool _suscc = false;
        string _msg = null;
        switch (_rdata.resultInt)
        {
            case 1:   // 성공
                _suscc = true;
                
                // 소모한다.
                LocalPlayer.ins.wallet.MinusGold(GameSetting.GACHA_GOLD);

                GameSystem.GiveItem(Chart_Gacha.dicData[_rdata.itemCodeInt].itemCategoryE, _rdata.itemCodeInt, _rdata.valueInt);

                break;

            case 2:   // 재화부족   
                _suscc = false;
                _msg = Msg.NET_ERR_COIN_LACK;
                break;

            case 3:   // 이미 가지고 있음
                _suscc = false;
                _msg = Msg.GACHA_ALREADY_HAS_ITEM;
                break;

            case 0:   // 실패           
                _suscc = false;
                _msg = _rdata.message;
                break;

            default:    // 알수없는 이유로 실패            
                _suscc = false;
                _msg = string.Format(Msg.NETWORK_UNKNOWN_FAIL_X, _rdata.resultInt);
                break;
        }

        if (_suscc)
            _result.SetSuccess(_rdata.resultInt);
        else
            _result.SetFail(ResultType.Server, _rdata.resultInt, _msg);
    }

    /// <summary>
    /// SetInfo(isClear) runs on the caller's object before serialization, so the caller's
    /// SData_GameResult is modified.
    /// </summary>
    public void GameResult_Send(SData_GameResult _data, bool isClear, Action<PResult> _result)
    {
        _data.SetInfo(isClear);
        StartCoroutine(ServerInterctionRoutine(eServerTarget.DOMIDOMI, JsonUtility.ToJson(_data), _result, GameResult_Parse));

    }

    public void ItemList_Send(Action<PResult> _onFinish)
    {
        var _sdata = new SData_ItemList();
        _sdata.SetInfo();

        StartCoroutine(ServerInterctionRoutine(eServerTarget.DOMIDOMI, JsonUtility.ToJson(_sdata), _onFinish, ItemList_Parse));
    }

    public void GetCharacterList_Send(Action<PResult> _onFinish)
    {
        var _sdata = new SData_CharacterList();
        _sdata.user_code = last_rdata_login.user_code;
        _sdata.login_key = last_rdata_login.login_key;

        StartCoroutine(ServerInterctionRoutine(eServerTarget.DOMIDOMI, JsonUtility.ToJson(_sdata), _onFinish, GetCharacterList_Parse));
    }

    /// <summary>
    /// Only "1" and "2" start a request. For any other type nothing is sent, the callback never
    /// fires, and the GameObject from Get is not destroyed.
    /// </summary>
    public void ChapterInfo(string _type, Action<PResult> _result)
    {
        var _sdata = new SData_Get_ModeInfo();
        _sdata.SetInfo(_type);

        switch (_type)
        {
            case "1":
                StartCoroutine(ServerInterctionRoutine(eServerTarget.DOMIDOMI, JsonUtility.ToJson(_sdata), _result, ChapterInfo_StageMode_Parse));
                break;
            case "2":
                StartCoroutine(ServerInterctionRoutine(eServerTarget.DOMIDOMI, JsonUtility.ToJson(_sdata), _result, ChapterInfo_UserMode_Parse));
                break;
            default:
                break;
        }


    }


    public void BuyJemByAds_Send(Action<PResult> _onFinish)
    {
        var data = new SData_BuyJemByAds();
        data.user_code = last_rdata_login.user_code;

        StartCoroutine(ServerInterctionRoutine(eServerTarget.DOMIDOMI, JsonUtility.ToJson(data), _onFinish, BuyJemByAds_Parse));

    }
    public void BuyJemByAds_Check_Send(Action<PResult> _onFinish)
    {
        var data = new SData_BuyJemByAds_Check();
        data.user_code = last_rdata_login.user_code;

        StartCoroutine(ServerInterctionRoutine(eServerTarget.DOMIDOMI, JsonUtility.ToJson(data), _onFinish,BuyJemByAds_Check_Parse));

    }


    public void BuyJem_Check_Send(string _priceString,Action<PResult> _onFinish)
    {
        var data = new SData_BuyJemCheck();
        data.user_code = last_rdata_login.user_code;
        data.price = _priceString;

        StartCoroutine(ServerInterctionRoutine(eServerTarget.DOMIDOMI, JsonUtility.ToJson(data), _onFinish, BuyJem_Check_Parse));
    }
    public void BuyJem_Send(SData_BuyJem _data, Action<PResult> _onFinish)
    {
        _data.user_code = last_rdata_login.user_code;
        _data.login_key = last_rdata_login.login_key;

        StartCoroutine(ServerInterctionRoutine(eServerTarget.DOMIDOMI, JsonUtility.ToJson(_data), _onFinish, BuyJem_Parse));
    }


    /// <summary>
    /// Chapter and stage travel as strings. The request is kept in m_last_sdata_buyChapter so the
    /// parser can unlock the same pair locally.
    /// </summary>
    public void BuyChapter_Send(int _chapter, int _stage, Action<PResult> _result)
    {
        var data = new SData_BuyChapter();
        data.user_code = last_rdata_login.user_code;
        data.login_key = last_rdata_login.login_key;
        data.chapter_code = _chapter.ToString();
        data.stage_num = _stage.ToString();

        m_last_sdata_buyChapter = data;

        StartCoroutine(ServerInterctionRoutine(eServerTarget.DOMIDOMI, JsonUtility.ToJson(data), _result, BuyChapter_Parse));
    }


    private SData_BuyCharacter m_last_sdata_buyCharacter;
    /// <summary>
    /// Looks up shop_type in Chart_Character to choose the buy type. The request is kept on this
    /// instance so BuyCharacter_Parse charges the matching currency.
    /// </summary>
    public void BuyCharacter_Send(int _id, Action<PResult> _onFinish)
    {
        var _sdata = new SData_BuyCharacter();
        _sdata.SetInfo(_id.ToString(), Chart_Character.dicData[_id].shop_type.ToString());        
        m_last_sdata_buyCharacter = _sdata;

        StartCoroutine(ServerInterctionRoutine(eServerTarget.DOMIDOMI, JsonUtility.ToJson(_sdata), _onFinish, BuyCharacter_Parse));
    }

    /// <summary>
    /// On code 1 the character is added first. The cost is then deducted by buy type: "1" takes the
    /// chart price in gems, "3" takes it from MPay, and any other type changes no local balance.
    /// For example, buy type "1" with a chart price of 300 lowers gems by 300.
    /// </summary>
    void BuyCharacter_Parse(PResult _result, string _jsonData)
    {
        var _rdata = JsonUtility.FromJson<RData_BuyCharacter>(_jsonData);

        bool _suscc = false;
        int _resultCode = int.Parse(_rdata.result);
        string _msg = null;

        switch (_resultCode)
        {
            case 1:   // 구매성공
                _suscc = true;

                // 구매한 캐릭터 추가
                LocalPlayer.ins.inven_char.Plus(m_last_sdata_buyCharacter.GetCharCodeInt());

                // 보석을 차감한다.                
                var _charCode = m_last_sdata_buyCharacter.GetCharCodeInt();
                var _buyType = m_last_sdata_buyCharacter.buy_type;
                switch (_buyType)
                {
                    case "1":
                        var _price = Chart_Character.dicData[_charCode].price;
                        LocalPlayer.ins.wallet.MinusJem(_price);
                        break;

                    case "3":
                        var _price_m = Chart_Character.dicData[_charCode].price;
                        MPay.ins.MinusMPay(_price_m);
                        break;
                }
                break;

            case 2:   // 재화부족   
                _suscc = false;
                // The lack message depends on the stored buy type, so gem and MPay purchases can
                // show different texts.
                _msg = GameDesc.GetLackMessageByBuyTYpe(m_last_sdata_buyCharacter.buy_type);
                break;


            case 3:   // 이미 구매함
                _suscc = false;
                _msg = Msg.ERR_SHOP_ALREADY_CHARACTER;
                break;

            case 0:   // 알수없는 이유로 실패           
            default:    // 알수없는 이유로 실패            
                _suscc = false;
                _msg = _rdata.message;
                break;
        }

        if (_suscc)
            _result.SetSuccess(_resultCode);
        else
            _result.SetFail(ResultType.Server, _resultCode, _msg);
    }


    /// <summary>
    /// On success the gem reward from the response is added. The whole response object goes to
    /// SetSuccess instead of the numeric code, so callers read the reward from it.
    /// </summary>
    void BuyJemByAds_Parse(PResult _result, string _jsonData)
    {
        var _rdata = JsonUtility.FromJson<RData_BuyJemByAds>(_jsonData);

        bool _suscc = false;
        int _resultCode = int.Parse(_rdata.result);
        string _msg = null;

        switch (_resultCode)
        {
            case 1:   // 구매성공
                _suscc = true;

                // 보석 추가
                LocalPlayer.ins.wallet.PlusJem( _rdata.GetRewardInt());


                break;

            case 2:   // 광고지급한도오버
                _suscc = false;
                _msg = Msg.ERR_ADS_LIMIT_OVER;
                break;

            case 0:   // 알수없는 이유로 실패           
            default:    // 알수없는 이유로 실패            
                _suscc = false;
                _msg = _rdata.message;
                break;
        }

        if (_suscc)
            _result.SetSuccess(_rdata);
        else
            _result.SetFail(ResultType.Server, _resultCode, _msg);
    }

    /// <summary>
    /// Here the ad limit is code 3, whereas BuyJemByAds_Parse uses code 2 for the same condition.
    /// </summary>
    void BuyJemByAds_Check_Parse(PResult _result, string _jsonData)
    {
        var _rdata = JsonUtility.FromJson<RData_BuyJemByAds_Check>(_jsonData);

        bool _suscc = false;
        int _resultCode = int.Parse(_rdata.result);
        string _msg = null;

        switch (_resultCode)
        {
            case 1:   // 정상입장
                _suscc = true;
                break;

            case 3:   // 광고지급한도오버
                _suscc = false;
                _msg = Msg.ERR_ADS_LIMIT_OVER;
                break;

            case 0:   // 알수없는 이유로 실패           
            default:    // 알수없는 이유로 실패            
                _suscc = false;
                _msg = _rdata.message;
                break;
        }

        if (_suscc)
            _result.SetSuccess(_resultCode);
        else
            _result.SetFail(ResultType.Server, _resultCode, _msg);
    }
    
    /// <summary>
    /// Success only reports back. No wallet value changes here, so the caller decides what to do
    /// after the check.
    /// </summary>
    void BuyJem_Check_Parse(PResult _result, string _jsonData)
    {
        var _rdata = JsonUtility.FromJson<RData_BuyJemCheck>(_jsonData);

        bool _suscc = false;
        int _resultCode = int.Parse(_rdata.result);
        string _msg = null;

        switch (_resultCode)
        {
            case 1:   // 정상입장/우편도착
                _suscc = true;
                break;

            case 2:   // 구매한도오버
                _suscc = false;
                _msg = Msg.ERR_PURCHASE_LIMIT_OVER;
                break;

            case 0:   // 알수없는 이유로 실패           
            default:    // 알수없는 이유로 실패            
                _suscc = false;
                _msg = _rdata.message;
                break;
        }

        if (_suscc)
            _result.SetSuccess(_resultCode);
        else
            _result.SetFail(ResultType.Server, _resultCode, _msg);
    }
    /// <summary>
    /// Code 1 succeeds without crediting gems locally. Every other code fails with the server's
    /// message.
    /// </summary>
    void BuyJem_Parse(PResult _result, string _jsonData)
    {
        var _rdata = JsonUtility.FromJson<RData_BuyJem>(_jsonData);

        bool _suscc = false;
        int _resultCode = int.Parse(_rdata.result);
        string _msg = null;

        switch (_resultCode)
        {
            case 1:   // 정상입장/우편도착
                _suscc = true;
                break;


            case 0:   // 알수없는 이유로 실패           
            default:    // 알수없는 이유로 실패            
                _suscc = false;
                _msg = _rdata.message;
                break;
        }

        if (_suscc)
            _result.SetSuccess(_resultCode);
        else
            _result.SetFail(ResultType.Server, _resultCode, _msg);
    }

    //Parse
    void BuyChapter_Parse(PResult _result, string _jsonData)
    {
        var _rdata = JsonUtility.FromJson<RData_Result>(_jsonData);

        bool _suscc = false;
        int _resultCode = int.Parse(_rdata.result);
        string _msg = null;

        switch (_resultCode)
        {
            case 1:   // 성공
                _suscc = true;
                // 돈을 소모한다

                LocalPlayer.ins.wallet.MinusGold(GameCost.STAGE_OPEN_COST);
                // 소유한 챕터에 추가한다
                LocalPlayer.ins.inven_chapter_stage.UnLock(m_last_sdata_buyChapter.chapter_code_int, m_last_sdata_buyChapter.stage_num_int);

                break;

            case 2:   // 재화부족     
                _suscc = false;
                _msg = Msg.NET_ERR_COIN_LACK;
                break;

            case 3:   // 이미 구매한 스테이지
                _suscc = false;
                _msg = Msg.NET_ERR_BUY_STAGE_ALREADY_HAVE;
                break;

            case 0:   // 알수없는 이유로 실패           
            default:    // 알수없는 이유로 실패            
                _suscc = false;
                _msg = string.Format(Msg.NETWORK_UNKNOWN_FAIL_X, _resultCode);
                break;
        }

        if (_suscc)
            _result.SetSuccess(_resultCode);
        else
            _result.SetFail(ResultType.Server, _resultCode, _msg);
    }



    /// <summary>
    /// Code 1 adds the received list to inven_item2 through Plus, so items are added to what is
    /// already held.
    /// </summary>
    void ItemList_Parse(PResult _result, string _jsonData)
    {
        var _rdata = JsonUtility.FromJson<RData_ItemList>(_jsonData);
        _rdata.Parse();

        bool _suscc = false;
        string _msg = null;
        switch (_rdata.result_int)
        {
            case 1:   // 성공
                _suscc = true;
                LocalPlayer.ins.inven_item2.Plus(_rdata.list);
                break;

            case 0:   // 알수없는 이유로 실패
                _suscc = false;
                _msg = _rdata.message;
                break;

            case 9:   // 다른기기에서 재로그인하여 강제이동 됐음
                _suscc = false;
                _msg = Msg.NET_ERR_ANOTHER_DEVICE_LOGIN;
                isBanAnotherDeviceOn = true;
                break;

            default:
                _suscc = false;
                _msg = string.Format(Msg.NETWORK_UNKNOWN_FAIL_X, _rdata.result_int);
                break;
        }

        if (_suscc)
            _result.SetSuccess(_rdata.result_int);
        else
            _result.SetFail(ResultType.Server, _rdata.result_int, _msg);
    }

    /// <summary>
    /// Code 1 hands the list to inven_char.Parse and also returns the full response to the caller.
    /// </summary>
    void GetCharacterList_Parse(PResult _result, string _jsonData)
    {
        var _rdata = JsonUtility.FromJson<RData_GetCharacterList>(_jsonData);

        bool _suscc = false;
        int _resultCode = int.Parse(_rdata.result);
        string _msg = null;
        switch (_resultCode)
        {
            case 1:   // 성공
                _suscc = true;
                LocalPlayer.ins.inven_char.Parse(_rdata.list);
                break;

            case 9:   // 다른기기에서 재로그인하여 강제이동 됐음
                isBanAnotherDeviceOn = true;
                _suscc = false;
                _msg = Msg.NET_ERR_ANOTHER_DEVICE_LOGIN;
                break;

            case 0:   // 알수없는 이유로 실패            
            default:    // 알수없는 이유로 실패            
                _suscc = false;
                _msg = string.Format(Msg.NETWORK_UNKNOWN_FAIL_X, _resultCode);
                break;
        }

        if (_suscc)
            _result.SetSuccess(_resultCode, _rdata);
        else
            _result.SetFail(ResultType.Server, _resultCode, _msg);
    }

    /// <summary>
    /// Caches the response in last_rdata_chapterInfo_userMode before checking the code. On code 1
    /// it loads inven_chapter_user from list_user_chapter.
    /// </summary>
    void ChapterInfo_UserMode_Parse(PResult _result, string _jsonData)
    {


        var _rdata = JsonUtility.FromJson<RData_GetChapterInfo>(_jsonData);
        last_rdata_chapterInfo_userMode = _rdata;
        _rdata.Parse();

        bool _suscc = false;
        string _msg = null;
        switch (_rdata.result_int)
        {
            case 1:   // 성공
                _suscc = true;

                // 소유챕터 추가
                LocalPlayer.ins.inven_chapter_user.Parse(_rdata.list_user_chapter);
                break;
            case 9:   // 다른기기에서 재로그인하여 강제이동 됐음
                isBanAnotherDeviceOn = true;
                _suscc = false;
                _msg = Msg.NET_ERR_ANOTHER_DEVICE_LOGIN;
                break;

            case 0:   // 알수없는 이유로 실패            
            default:    // 알수없는 이유로 실패            
                _suscc = false;
                _msg = string.Format(Msg.NETWORK_UNKNOWN_FAIL_X, _rdata.result_int);
                break;
        }

        if (_suscc)
            _result.SetSuccess(_rdata.result_int, last_rdata_chapterInfo_userMode);
        else
            _result.SetFail(ResultType.Server, _rdata.result_int, _msg);
    }

    /// <summary>
    /// Unlike the user-mode parser, this one does not call Parse() and reads the raw result string
    /// through int.Parse.
    /// </summary>
    void ChapterInfo_StageMode_Parse(PResult _result, string _jsonData)
    {
        last_rdata_chapterInfo_stageMode = JsonUtility.FromJson<RData_GetChapterInfo>(_jsonData);

        bool _suscc = false;
        int _resultCode = int.Parse(last_rdata_chapterInfo_stageMode.result);
        string _msg = null;
        switch (_resultCode)
        {
            case 1:   // 성공
                _suscc = true;

                // 소유챕터 추가
                LocalPlayer.ins.inven_chapter_stage.Parse( last_rdata_chapterInfo_stageMode.list_user_chapter);

                // Owning chapter 1, stage 6 counts as having finished the tutorial. The step is
                // written only when it is not already at TUTO_STEP_END, so repeated calls do not
                // write again.
                if (LocalPlayer.ins.inven_chapter_stage.IsUnLock(1, 6))
                {
                    if(LocalPlayer.ins.localDisk.GetTutorialStep() != GameSetting.TUTO_STEP_END)
                        LocalPlayer.ins.localDisk.SetTutorialStep(GameSetting.TUTO_STEP_END, LocalPlayer.ins.userCode);
                }

                // 튜토리얼 진행중이면 Step 4단계 진입하도록

                break;
            case 9:   // 다른기기에서 재로그인하여 강제이동 됐음
                isBanAnotherDeviceOn = true;
                _suscc = false;
                _msg = Msg.NET_ERR_ANOTHER_DEVICE_LOGIN;
                break;

            case 0:   // 알수없는 이유로 실패            
            default:    // 알수없는 이유로 실패            
                _suscc = false;
                _msg = string.Format(Msg.NETWORK_UNKNOWN_FAIL_X, _resultCode);
                break;
        }

        if (_suscc)
            _result.SetSuccess(_resultCode, last_rdata_chapterInfo_stageMode);
        else
            _result.SetFail(ResultType.Server, _resultCode, _msg);
    }

    /// <summary>
    /// The switch compares the raw string while the reported code comes from int.Parse of that same
    /// string. "9" sets the other-device flag.
    /// </summary>
    void GameResult_Parse(PResult _result, string _jsonData)
    {
        last_rdata_gameResult = JsonUtility.FromJson<RData_GameResult>(_jsonData);

        bool _suscc = false;
        int _resultCode = int.Parse(last_rdata_gameResult.result);
        string _msg = null;
        switch (last_rdata_gameResult.result)
        {
            case "1":   // 성공
                _suscc = true;
                break;

            case "9":   // 다른기기에서 재로그인하여 강제이동 됐음
                _suscc = false;
                isBanAnotherDeviceOn = true;
                _msg = Msg.NET_ERR_ANOTHER_DEVICE_LOGIN;
                break;

            case "0":   // 알수없는 이유로 실패            
            default:    // 알수없는 이유로 실패            
                _suscc = false;
                _msg = string.Format(Msg.NETWORK_UNKNOWN_FAIL_X, _resultCode);
                break;
        }

        if (_suscc)
            _result.SetSuccess(_resultCode, last_rdata_gameResult);
        else
            _result.SetFail(ResultType.Server, _resultCode, _msg);
    }

    public void ShopList_Send(Action<PResult> _onFinish) // 상점 리스트 가져오기
    {
        var _sdata = new SData_ShopList();
        _sdata.SetInfo(last_rdata_login.user_code, last_rdata_login.login_key);
        StartCoroutine(ServerInterctionRoutine(eServerTarget.DOMIDOMI, JsonUtility.ToJson(_sdata), _onFinish, ShopList_Parse));
    }

    /// <summary>
    /// Code 1 returns the parsed shop response to the caller. Every other code fails with the
    /// formatted unknown text.
    /// </summary>
    void ShopList_Parse(PResult _result, string _jsonData)
    {
        var rdata = JsonUtility.FromJson<RData_ShopList>(_jsonData);

        bool _suscc = false;
        int _resultCode = int.Parse(rdata.result);
        string _msg = null;
        switch (_resultCode)
        {
            case 1:   // 성공
                _suscc = true;
                break;

            case 0:   // 알수없는 이유로 실패            
            default:    // 알수없는 이유로 실패            
                _suscc = false;
                _msg = string.Format(Msg.NETWORK_UNKNOWN_FAIL_X, _resultCode);
                break;
        }

        if (_suscc)
            _result.SetSuccess(_resultCode, rdata);
        else
            _result.SetFail(ResultType.Server, _resultCode, _msg);
    }

    
    public void Refresh_GoogleIdToken_Send(Action<PResult> _onFinish)
    {
        var _sdata = new SData_Refresh_GoogleIdToken();
        _sdata.SetInfo();
        StartCoroutine(ServerInterctionRoutine(eServerTarget.DOMIDOMI, JsonUtility.ToJson(_sdata), _onFinish, Refresh_GoogleIdToken_Parse));
    }

    void Refresh_GoogleIdToken_Parse(PResult _result, string _jsonData)
    {
        var rdata = JsonUtility.FromJson<RData_Refresh_GoogleIdToken>(_jsonData);
        rdata.Parse();

        bool _suscc = false;
        int _resultCode = rdata.result_int;
        string _msg = null;
        switch (_resultCode)
        {
            case 1:   // 성공
                _suscc = true;
                break;

            case 0:   // 실패            
                _suscc = false;
                _msg = rdata.message;
                break;

            default:    // 알수없는 이유로 실패            
                _suscc = false;
                _msg = string.Format(Msg.NETWORK_UNKNOWN_FAIL_X, _resultCode);
                break;
        }

        if (_suscc)
            _result.SetSuccess(_resultCode);
        else
            _result.SetFail(ResultType.Server, _resultCode, _msg);
    }

    public void Send_Cheat(Action<PResult> _onFinish)
    {
        var _sdata = new SData_Cheat();
        _sdata.SetInfo();
        StartCoroutine(ServerInterctionRoutine(eServerTarget.DOMIDOMI, JsonUtility.ToJson(_sdata), _onFinish, Cheat_Parse));
    }

    /// <summary>
    /// Code 1 sets gold and gem to the absolute values the server returns, replacing local balances
    /// rather than adding to them.
    /// </summary>
    void Cheat_Parse(PResult _result, string _jsonData)
    {
        var _rdata = JsonUtility.FromJson<RData_Cheat>(_jsonData);
        _rdata.Parse();

        bool _suscc = false;
        string _msg = null;
        switch (_rdata.result_int)
        {
            case 1:   // 성공: 치트 지급 후의 골드와 보석
                _suscc = true;
                LocalPlayer.ins.wallet.SetGold(_rdata.gold_int);
                LocalPlayer.ins.wallet.SetJem(_rdata.gem_int);
                break;

            case 0:   // 알수없는 이유로 실패
            default:    // 알수없는 이유로 실패
                _suscc = false;
                _msg = _rdata.message;
                break;
        }

        if (_suscc)
            _result.SetSuccess(_rdata.result_int);
        else
            _result.SetFail(ResultType.Server, _rdata.result_int, _msg);
    }

    #region NETWORK Pure!!

    /// <summary>
    /// Chooses both the URL and the HTTP verb in ServerInterctionRoutine: DOMIDOMI uses POST, MPAY
    /// uses PUT.
    /// </summary>
    enum eServerTarget
    {
        DOMIDOMI,
        MPAY
    }

    /// <summary>
    /// Every DOMIDOMI request goes to this single address. Requests differ only by the JSON body
    /// built from each SData type.
    /// </summary>
    string server_url = AppSetting.Url("https://203.0.113.10:20020/domi/");
    string mpay_url = AppSetting.Url("https://pay-api.example/wallet/pay-service-api/");
    /// <summary>
    /// Sends the body, then checks isDone every half second of real time (unaffected by
    /// Time.timeScale). A reply is therefore noticed up to 0.5 s after it arrives. A response code
    /// other than NetCode.SUCCESS fails the result with the request error and skips the parser.
    /// Otherwise the parser fills the result, or it succeeds plainly when no parser is given. Then
    /// the callback runs, the request is disposed and this GameObject is destroyed.
    /// </summary>
    IEnumerator ServerInterctionRoutine(
        eServerTarget _serverTarget,
        string _jsonData,
        Action<PResult> _onFinish,
        Parsing_Delegate _parser
        )
    {
        UnityWebRequest _request = null;

        switch (_serverTarget)
        {
            case eServerTarget.DOMIDOMI:
                _request = UnityWebRequest.Post(server_url, _jsonData);
                break;
            case eServerTarget.MPAY:
                _request = UnityWebRequest.Put(mpay_url, _jsonData);
                break;
        }      
        // Not yielded directly. The loop below polls isDone instead.
        _request.SendWebRequest();

        PResult _result = new PResult();

        while (true)
        {
            if (_request.isDone)
            {
                if (_request.responseCode != NetCode.SUCCESS)
                {
                    _result.SetFail(ResultType.Server, (int)_request.responseCode, string.Format(Msg.NET_ERR_CONNECTION, _request.error));
                    break;
                }

                if (_parser != null)
                    _parser(_result, _request.downloadHandler.text);
                else
                    _result.SetSuccess();

                break;
            }

            yield return new WaitForSecondsRealtime(0.5f);
        }


        // Runs before Destroy, so the callback can still use this instance. Any other coroutine on
        // the same instance stops when the object is destroyed.
        _onFinish?.Invoke(_result);


        _request.Dispose();
        Destroy(gameObject);
    }

    #endregion
}
