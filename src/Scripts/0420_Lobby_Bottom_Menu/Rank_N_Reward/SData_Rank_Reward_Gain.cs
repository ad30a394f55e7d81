using UnityEngine;

/*
    {
	    cmd = "cmd204"
	    user_code = 유저 코드
	    nick_name = 닉네임 ( 비어있을 시, 기존에 입력되어 있던 값 유지)
	    # cmd202 에서 응답받은 값 중, 본인의 rank 값 
	    type = CMD 203에서 응답받은 배열의 종류 (1, 2, 3 , 4 => Const.cs 에 정의되어 있음 )
            1 -> eModeList.ARCADE
            2 -> eModeList.TIMELIMIT
            3-> eModeList.INFWALK
            4 -> eModeList.IMPOSSIBLE
	    login_key = " (time + user_code  + sns_kind + sns_key) 를  base64 md5로 인코딩")

    }
    */

// response... under's just addition info.
/*
    “result”	결과 (0 or 1)
“err_code”	에러코드
“err_msg”	빈칸
“reward_gold”	보상 골드 값
“reward_gem”	보상 젬 값
 */


[System.Serializable()]
public class SData_Rank_Reward_Gain {
    public string cmd = "cmd204";
    public string type = "1";             // 내가 입력한다.
    public string user_code = "-1";
    public string nick_name = "";         // 닉네임은 내부정보를 읽는다...

    public string login_key;

    /// <summary>
    /// Derived from type inside SetInfo(). It holds its default until SetInfo() runs.
    /// </summary>
    public eModeList type_mode { get; private set; }

    /// <param name="_mode">로비에서  eModeList,</param>
    public void SetInfo( string _mode){

        // type keeps the raw mode code sent to the server. type_mode is converted from it
        // afterwards, so it must be set first.
        this.type = _mode;
        this.user_code = NetManager.last_rdata_login.user_code;
        this.login_key = NetManager.last_rdata_login.login_key;
        this.nick_name = LocalPlayer.ins.nickName;

        type_mode = GameUtil.StringModeToEnumMode(this.type);
    }
}
