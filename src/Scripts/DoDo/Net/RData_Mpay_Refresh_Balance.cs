using UnityEngine;

/*
    0 : 성공, 1 : 서버기타오류, 2 : 진행중, 3 : 기타 오류 발생,
-1 : 옳바르지 않은 metadata, -2 : 옳바르지 않은 서명(mKey), -3 : 옳바르지 않은 appCode, -4 : 옳바르지 않은 mpayAppKind,
-8 이하 : 잔액조회인경우 RFU, 결제인경우 잔액 부족
 * 
 * 
 {

    “result”	결과 (1 : 성공, ¶ : 이전 balance 조회 후 30초 경과)	
“err_code”	오류 코드 (0 : 성공)	
“mno”	유저의 mpay 고유 번호 (약 20바이트)	
“balance”	유저의 잔여 캐쉬 (잔액)	
현재 시장가	“market_price”	마켓 현재가 입니다.
“before_market_price”	이전 시장가 입니다.	

}


 */


[System.Serializable()]
public class RData_Mpay_Refresh_Balance {

    public string result = "";
	public string market_price = "";
    public string before_market_price = "";
    public string balance = "0";

    /// <summary>
    /// Parses on every read. An empty or decimal balance makes int.Parse throw a FormatException.
    /// </summary>
    public int balanceInt { get { return int.Parse(balance); } }
 
}
