/*
  임시명 : shopList
//기존 :   ? option= com_domi & user_code = 유저코드 & cmd = cmd007
 */


using UnityEngine;

[System.Serializable()]
public class RData_ShopList {
    /// <summary>
    /// Only result and cmd are mapped from the shop list reply.
    /// </summary>
    public string result = "0";
    public string cmd = "0";
}
