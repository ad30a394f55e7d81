using MiniJSON;
using UnityEngine;

/// <summary>
/// 	{
///	"result": "3",
///	"err_code": "0",
///    "message": "",
///	"cmd": "cmd015",
///	"reward": ""
/// }
/// </summary>

[System.Serializable()]
public class RData_BuyJemByAds{
    public string result = "0";
    public string message = "";
    public string reward = "";

    /// <summary>
    /// reward must hold an integer string before this is called, or int.Parse throws.
    /// </summary>
    internal int GetRewardInt()
    {
        return int.Parse(reward);
    }
}
