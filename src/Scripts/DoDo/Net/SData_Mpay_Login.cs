/*
 * Request for the mpay number lookup, carrying a command, an sns kind and an sns key.
 */
using UnityEngine;

/*
{
	"cmd": "get-mpay-mno",
	"sns_kind": "google", 
	"sns_key": "mpay Test"
}
 */


[System.Serializable]
public class SData_Mpay_Login
{
    public string cmd = "get-mpay-mno";
    public string sns_kind = "G";                    
    public string sns_key = "100000000000000000001";

    /// <summary>
    /// Only SnsType.GOOGLE maps to "G"; every other kind sets sns_kind to an empty string.
    /// </summary>
    public void SetSnsKind(string _snsKind){
        switch(_snsKind){
            case SnsType.GOOGLE:
                sns_kind = "G";
                break;
            default: 
                sns_kind = "";
                break;
        }
    }
}
