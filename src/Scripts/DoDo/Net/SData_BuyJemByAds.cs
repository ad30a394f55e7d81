using UnityEngine;

//전면 광고 보고 젬 3개를 받기 위한 요청 (cmd015)


/// <summary>
///  join, action !
/// </summary>
[System.Serializable()]
public class SData_BuyJemByAds
{
    /// <summary>
    /// Sends only cmd and user_code. Callers set user_code directly.
    /// </summary>
    public string cmd = "cmd015";
    public string user_code;

}
