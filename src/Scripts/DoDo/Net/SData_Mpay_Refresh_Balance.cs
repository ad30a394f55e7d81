using UnityEngine;


/*
 
       # mPay 잔액 조회
        cmd = "mpay-balance"
        mno : 유저의 mpay 고유 번호
*/


[System.Serializable]
public class SData_Mpay_Refresh_Balance
{
    public string cmd = "mpay-balance";
    /// <summary>
    /// mno starts empty and must be set by the caller.
    /// </summary>
    public string mno = "";
}
