using UnityEngine;
/*
    임시명 : setNickName
    //- 기존 : ? user_code = 유저코드 & cmd = cmd002 & user_name = 닉네임

require 요청
    user_name = 닉네임
response
    result = 1
    err_code = 0
    err_msg = 
    cmd = cmd002
 */
[System.Serializable()]
public class SData_SetNickName {

    // Send Data...
    public string cmd = "cmd002";
    /// <summary>
    /// Callers fill user_code and nick_name directly. user_code starts at "-1".
    /// </summary>
    public string user_code = "-1";
    public string nick_name = "";

}
