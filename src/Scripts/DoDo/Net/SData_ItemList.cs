using UnityEngine;
using MiniJSON;

/** Item list 조회
{
	“user_code 	: 사용자 식별자.
	login_key	: (time + user_code  + sns_kind + sns_key)를  base64 md5로 인코딩
            cmd = "cmd006"
             user_code = 유저 코드
             login_key = "로그인시 받은 값"
	}
*/


[System.Serializable]
public class SData_ItemList
{
    public string cmd = "cmd006";
    public string user_code = "-1";
    public string login_key = "";
   

    /// <summary>
    /// Copies session identity from the last login response. Call it before sending cmd006.
    /// </summary>
    public void SetInfo(){

        user_code = NetManager.last_rdata_login.user_code;
        login_key = NetManager.last_rdata_login.login_key;
    }
}
