using UnityEngine;

/*

* 방식 : POST
* 요청 URL : 
* 	/api/use-mpay	(m-pay)
	/api/use-petit    (엠라인)
* 요청 명세
	cmd=use-mpay
	service_name=domidomi
        mno={mpay 고유번호}
	amount=-{service goods amount} (결제 금액 "-" 부호 붙여서 전송 필수, 판매 단위는 원으로 통일)
	market_price=1194.9
* 아티스트 응답 명세
	[use-mpay]
	result=1                                        o
	err_code=0                                      o
	err_msg=										o
	mno={mpay 고유번호}		                        o
	pay_amount=-10									o
	ex_amount=0										o
	mPayTransId=15842756797577761f7a2-2f81-4da8-b1db-1f736d10c4f8	o
	block_count=0    (여부 확인없이 0으로 사용)
    curret_time : 190916083358
	before_market_price=1194.55                     o
	market_price=1192.32                            o
 */

[System.Serializable]
public class SData_BuyCharacter_MPay
{
    public string cmd = "use-mpay";
    public string service_name = "domidomi";
    public string mno = "";
    public string amount = "";
    public string market_price = "";


    /// <summary>
    /// Values are stored exactly as given. Per the spec above, amount carries a leading minus sign,
    /// so callers must format it before passing it in.
    /// </summary>
    public void SetData (string _mno, string _amount, string _market_price){
        this.mno = _mno;
        this.amount = _amount;
        this.market_price = _market_price;
    }
 }
