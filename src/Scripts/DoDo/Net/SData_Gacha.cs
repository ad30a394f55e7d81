using UnityEngine;

/*
 *    
 INPUT
        {
        cmd = "cmd012"
        int user_code = 유저 코드
        login_key = "로그인시 받은 값"
        }
OutPut
    a) 100
    b) 200
 */

[System.Serializable()]
public class SData_Gacha  {
    public string cmd = "cmd012";
    public string user_code = "";
    public string login_key = "";

    /// <summary>
    /// Copies session identity from the last login response. Call it before sending cmd012.
    /// </summary>
    public void SetInfo()
    {
        this.user_code = NetManager.last_rdata_login.user_code;
        this.login_key = NetManager.last_rdata_login.login_key;
    }

}
