using UnityEngine;

/*
 
"result": "1",
"err_code": "0",
"err_msg": "",
"mno": "",                            mpay 고유번호
"balance": "1500",                    보유 캐쉬 잔액
"cmd": "mpay-login"

    “result”	결과 (1 : 성공, ¶ : 이전 balance 조회 후 30초 경과)	
“err_code”	오류 코드 (0 : 성공)	
“mno”	유저의 mpay 고유 번호 (약 20바이트)	
“balance”	유저의 잔여 캐쉬 (잔액)	
    
 */



[System.Serializable]
public class RData_Mpay_Login {

    /// <summary>
    /// Every field stays a string. Nothing here converts balance or market_price, so callers must
    /// parse them.
    /// </summary>
    public string cmd = "mpay-login";
    public string pay_account = "";
	public string mno = "";
    public string balance = "";
    public string result = "";
    public string market_price = "";
    public string message = "";
}
