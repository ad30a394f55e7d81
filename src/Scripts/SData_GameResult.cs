using UnityEngine;
using MiniJSON;
/*

    cmd = "cmd201" 
    user_code = 유저 코드 
    nick_name = 닉네임 
    chapter = 챕터 번호 
    stage = 스테이지 번호 
    type = 1:아케이드, 2:시간제한, 3:무한맵
    score = 게임 결과 점수 
    gold = 게임 결과 골드 
    gem = 게임 결과 젬 
    is_clear = true OR false
    char_code = 1 ~ 10(캐릭터 번호) 
    login_key = "로그인시 받은 값"

    */


[System.Serializable()]
public class SData_GameResult {


    public string cmd = "cmd201";  
	public string type = "1";  
	public string chapter = "1";  
	public string stage = "1";  
	public string score = "0";  
	public string gold = "0";  
	public string gem = "0";  
	public string is_clear = "false";  
	public string char_code = "1";  
	public string user_code = "";  
	public string login_key = "";  
    public string nick_name = "";



    /// <summary>
    /// Fills identity from the last login and the local player. chapter, stage, type, score, gold,
    /// gem and char_code must be set separately.
    /// </summary>
    public void SetInfo(bool isClear)
    {
        this.user_code = NetManager.last_rdata_login.user_code;
        this.nick_name = LocalPlayer.ins.nickName;
        this.login_key = NetManager.last_rdata_login.login_key;

        // is_clear is sent as NetCode's string constants, not as a C# bool.
        if ( isClear )
            this.is_clear = NetCode.TRUE;
        else
            this.is_clear = NetCode.FALSE;

    }

}
