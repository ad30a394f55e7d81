using UnityEngine;
using MiniJSON;

/** character list 조회
Input
	임시명	: characterList
	기존		: ?option=com_domi&user_code=유저코드&cmd=cmd005
Output
	user_code : 유저 코드
    cmd = "cmd005"
    user_code = 유저 코드
    login_key = "로그인시 받은 값"
	에러내역발생시 “err_code” != 0
	“result”	결과
	“err_code”	오류코드
	“err_msg” : ""


 */


[System.Serializable]
public class SData_CharacterList
{
    /// <summary>
    /// There is no SetInfo here. user_code stays "-1" unless the caller fills it along with
    /// login_key.
    /// </summary>
    public string cmd = "cmd005";
    public string user_code = "-1";
    public string login_key = "";
}
