using UnityEngine;

/** ShopList 조회
{
	"user_code 	: 사용자 식별자.
	"login_key"	: (time + user_code  + sns_kind + sns_key)를  base64 md5로 인코딩
	}
*/
[System.Serializable()]
public class SData_ShopList {
    public string cmd = "cmd007";
    public string user_code;
    public string login_key;

    /// <summary>
    /// Takes identity as arguments instead of reading the last login response.
    /// </summary>
    public void SetInfo( string _userCode, string _loginKey ) {
        this.user_code = _userCode;
        this.login_key = _loginKey;
    }
}
