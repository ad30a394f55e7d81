using UnityEngine;
using MiniJSON;


/// <summary>
/// 
// 푸시알림 on-off (cmd207)
// 결과 예시
/// 
///     {
///	"result": "1",
///	"err_code": "0",
///	"cmd": "cmd207"
///}
/// </summary>



[System.Serializable()]
public class RData_Game_Preferences
{
    public string result = "0";                 
    public string message = Msg.Err_Unknown;

    public int result_int { get; private set; }
    
    // ========================================
    public void Parse()
    {
       // Throws unless result is an integer string. result_int stays 0 until this runs.
       result_int = int.Parse(result);
    }
   
}
