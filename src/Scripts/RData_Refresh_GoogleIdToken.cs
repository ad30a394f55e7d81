/*
 * Holds the token refresh response. result_int stays 0 until Parse converts result, and the empty
 * default would make int.Parse throw.
 */
using UnityEngine;
// "result": "1",                   1 성공, 0 실패
// “err_code” : "", 
// “err_msg” : ""
// }

[System.Serializable()]
public class RData_Refresh_GoogleIdToken {
    public string user_code = "";
    public string result = "";
    public string message = "";

    public int result_int { get; private set; }
    public void Parse(){
        result_int = int.Parse(result);
    }
}
