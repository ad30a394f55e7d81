using UnityEngine;
using MiniJSON;

/*
캐릭터 구매
Input
    “user_code : 게임 유저 식별 코드 
    “mno” : mpay 고유 코드
    “char_code” : 1 ~ 10
//	“market_price”	이전 시장가입니다.
//	“buytype”	1 : petit , 2 : MPay
	
    “login_key”	 (time + user_code  + sns_kind + sns_key) 를  base64 md5로 인코딩
Output
	에러내역발생시 “err_code” != 0
	“result”	결과
	“err_code”	오류코드
	“err_msg”	빈칸

구매 성공
{
	result:1
	err_code:0
	err_msg:
			
	mo:
	before_market_price:1193.00
	market_price:1192.00
	remain_money:1500
	pay_money:99		
	site_index1:16
}

구매 실패
	result:0
	err_code:1
	err_msg:		
 */


[System.Serializable]
public class SData_BuyCharacter
{
    // send
    	
	public string cmd = "cmd010";
	public string user_code;
    public string mno;
    public string market_price = "";
    public string char_code;
    public string service_name = "domidomi";
    public string buy_type;
	public string login_key;

    /// <summary>
    /// Session identity comes from the last login response, while mno and market_price come from
    /// MPay.ins. Both must be ready before a purchase.
    /// </summary>
    public void SetInfo(string _char_code , string _buy_type ){
        this.char_code = _char_code;
        this.buy_type = _buy_type;

        this.user_code = NetManager.last_rdata_login.user_code;
        this.mno = MPay.ins.mno;
        this.login_key = NetManager.last_rdata_login.login_key;

        this.market_price = MPay.ins.market_price;
    }

    /// <summary>
    /// Throws unless char_code holds an integer, so SetInfo must have been given a numeric code.
    /// </summary>
    internal int GetCharCodeInt()
    {
        return int.Parse(this.char_code);
    }
}
