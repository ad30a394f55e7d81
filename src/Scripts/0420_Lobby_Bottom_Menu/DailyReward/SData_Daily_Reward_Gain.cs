using UnityEngine;

/*

    cmd = "cmd206"
    user_code = 유저 코드
    nick_name = 닉네임
    login_key = "로그인시 받은 값"

 
 */

[System.Serializable()]
public class SData_Daily_Reward_Gain {
    public string cmd = "cmd206";
    public string user_code = "";
    public string nick_name = "";
    public string login_key = "";

    /// <summary>
    /// Fills nick_name from the local player and the session fields from the last login response.
    /// Call it before sending cmd206.
    /// </summary>
    internal void SetInfo()
    {
        this.nick_name = LocalPlayer.ins.nickName;
        this.user_code = NetManager.last_rdata_login.user_code;
        this.login_key = NetManager.last_rdata_login.login_key;
    }
}
