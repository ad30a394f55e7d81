using System;
using UnityEngine;
using MiniJSON;


/// <summary>
/// 
/// "cmd": "cmd010",
/// "result": "",
/// "err_code": "0",
/// "err_msg": "",
//  "before_market_price": "1193.00",
//  "market_price": "1192.00",
//  "remain_money": "1500",
//  "pay_money": "99",
//  "site_index1": "16"
/// 
/// </summary>

[System.Serializable]
public class RData_BuyCharacter
{
    /// <summary>
    /// Only result and message are mapped. The other keys in the reply have no field here.
    /// </summary>
    public string result = "0";
    public string message = "";
}
