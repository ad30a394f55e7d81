using MiniJSON;
using UnityEngine;

/// <summary>
/// 
///    {
///	"result": "성공 or 실패",
///	"err_code": "에러코드",
///	"message": "에러메시지",
///	"cmd": "cmd211",
///	"size": "데이터 갯수",
///	"list": 
///	[
///		
///		{
///			"chapter_code": "챕터코드",
///			"no": "고유번호",
///			"use_count": "사용한 횟수",
///			"high_score": "최고기록",
///			"count": "시도 횟수"
///		},
///	]
/// }
/// </summary>


[System.Serializable()]
public class SData_PlayCount {
    //?type=cmd211&user_code=1&type=3

    //cmd : "cmd211",
    //user_code : "유저코드",
    //type : "CMD-004 에서 선택한 모드코드"

    public string cmd = "cmd211";
    public string user_code = "-1";
    public string type = "1";  // string이다.!

    /// <summary>
    /// type is sent as the raw mode string passed in. user_code comes from the last login response,
    /// and no login_key is sent.
    /// </summary>
    public void SetInfo( string _mode)
    {
        this.type = _mode;
        this.user_code = NetManager.last_rdata_login.user_code;
    }
}
