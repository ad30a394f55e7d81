using UnityEngine;
using MiniJSON;

/*
    cmd = "cmd009"
    user_code = “유저코드”, 이 값은 로그인시 받았던 user_code
    purchase_code = "구매코드"
    bill_number = "영수증"
    price = "구매가격"
    login_key = " (time + user_code  + sns_kind + sns_key) 를 base64 md5로 인코딩값 


*/


[System.Serializable]
public class SData_BuyJem
{
    /// <summary>
    /// There is no SetInfo here. Callers fill every field, including user_code and login_key,
    /// before sending.
    /// </summary>
    public string cmd = "cmd009";
    public string user_code;
    public string login_key;
    public string purchase_code;
    public string bill_number;
    public string price;
}
