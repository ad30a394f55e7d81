using UnityEngine;



// 

/*

 "Data":{
	"cmd":"cmd210",
	"result":"1",
	"gold":"100",
	"gem":"10",
  * 
	“err_code”:"에러코드",
	“err_msg”:""
}

 */

[System.Serializable()]
public class SData_Cheat {
    public string cmd = "cmd210";
    public string user_code = "";

    /// <summary>
    /// Sends only user_code, taken from the last login response.
    /// </summary>
    internal void SetInfo()
    {
        this.user_code = NetManager.last_rdata_login.user_code;
    }
}
