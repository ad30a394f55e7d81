using UnityEngine;


// 전면 광고 보고 젬 받기 전 ... 횟수인지? 
//요청
//“cmd": “cmd014”,
//“user_code”

[System.Serializable()]
public class SData_BuyJemByAds_Check {
    /// <summary>
    /// Sends only cmd and user_code. Callers set user_code directly.
    /// </summary>
    public string cmd = "cmd014";
    public string user_code;

}
