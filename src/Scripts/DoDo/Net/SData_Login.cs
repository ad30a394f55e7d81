using MiniJSON;
using System;
using UnityEngine;


/*
  {
        cmd = "cmd001"
        user_code = 유저 코드(최초 0)
        sns_kind = 로그인 SNS 종류 (애플 'ios', 구글 'GO')
        sns_key = 발급받은 SNS Key값
        app_version = 1.2.3
}
 */

[System.Serializable()]
public class SData_Login  {

    // Request...
    public string cmd = "cmd001";
    public string user_code= "-1";                           // 첫 로그인이면 0  이 들어간다.
    public string sns_kind = "GO";                       
    public string sns_key = "";
    public string app_version = "0";

    #region Parse

    /// <summary>
    /// app_version is always overwritten with a fixed string here. The "0" default is sent only if
    /// SetInfo is skipped.
    /// </summary>
    public void SetInfo( string _user_code , string _sns_kind , string _sns_key )
    {
        this.user_code = _user_code;
        this.sns_kind = _sns_kind;
        this.sns_key = _sns_key;
        this.app_version = "1.1.5";
    }

    #endregion
}
