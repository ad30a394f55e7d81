using System;
using UnityEngine;

/// <summary>
/// Has no fields. The commented block only documents the shape of the use-mpay reply.
/// </summary>
[System.Serializable]
public class RData_BuyCharacter_MPay
{
    /*
    {
  "cmd": "use-mpay",
  
  "result": "1",
  "err_code": "0",
  "err_msg": "",		
  "pay_amount": "-100",
  "ex_amount": "0",
  "mPayTransId": "15842756797577761f7a2-2f81-4da8-b1db-1f736d10c4f8",
  "current_time" : "190916083358",
  "block_count" : "0",
  "before_market_price": "1194.55",
  "market_price": "1192.32"
}
     */
}
