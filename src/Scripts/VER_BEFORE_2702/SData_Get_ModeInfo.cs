using UnityEngine;


/*

  {
         cmd = "cmd004"
         user_code = 유저 코드
         type = 모드 정보
         login_key = "로그인시 받은 값"
}


 */

//? option = com_domi & cmd = cmd004 & user_code = 유저 코드 & type = 모드 정보 

[System.Serializable()]
public class SData_Get_ModeInfo {

    public string cmd = "cmd004";
    public string user_code = "-1";
    public string login_key = "";
    public string type = "1";

    /// <summary>
    /// _type is sent unchanged as the mode code. user_code and login_key come from the last login
    /// response.
    /// </summary>
    public void SetInfo( string _type )
    {
        type = _type;
        this.user_code = NetManager.last_rdata_login.user_code;
        this.login_key = NetManager.last_rdata_login.login_key;
        
    }
}
