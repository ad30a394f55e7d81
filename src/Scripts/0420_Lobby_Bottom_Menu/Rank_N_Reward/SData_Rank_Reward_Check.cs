using UnityEngine;

/*
       
        cmd = "cmd203"
        user_code = 유저 코드
        login_key = "로그인시 받은 값"
 */

[System.Serializable]
public class SData_Rank_Reward_Check {
    public string cmd = "cmd203";
    public string user_code = "";
    public string login_key = "";

    public void SetInfo()
    {
        // Copies session identity from the last login response. Call it before sending cmd203.
        this.user_code = NetManager.last_rdata_login.user_code;
        this.login_key = NetManager.last_rdata_login.login_key;
    }
}
