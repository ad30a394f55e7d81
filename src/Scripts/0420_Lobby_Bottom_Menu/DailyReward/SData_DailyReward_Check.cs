using UnityEngine;

/*

        cmd = "cmd205"
        user_code = 유저 코드
        login_key = "로그인시 받은 값"
 
 
 
 */

[System.Serializable()]
public class SData_DailyReward_Check {
    /// <summary>
    /// Request body for cmd205. SetInfo fills the session fields, and user_code stays "-1" until it
    /// runs.
    /// </summary>
    public string cmd = "cmd205";
    public string user_code = "-1";
    public string login_key = "";

    // =========================
    public void SetInfo()
    {
        // Both values come from the last login response, so a successful login must happen before
        // this.
        this.user_code = NetManager.last_rdata_login.user_code;
        this.login_key = NetManager.last_rdata_login.login_key;
    }
}
