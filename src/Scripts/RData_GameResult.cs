using UnityEngine;
using MiniJSON;

// cmd201
// 요청
// user_code, nick_name, chapter, stage, type, score, gold, gem, is_clear, char_code
// 응답
// {
// "result": "0", 
// "err_code": "0", 
// "cmd": "cmd201",
// "item_code" : "1,2,3,4,5"
// }
//"Data":{
//" chapter ": " 1",
//" cmd ": " cmd201",
//" user_code ": " 6",
//" stage ": " 10",
//" err_code ": " 0",
//" result ": " 1",
//" type ": " 1",
//" score ": " 89",
//" gold ": " 265",
//" gem ": " 3",
//" char_code ": " 1",
//" is_clear ": " true",
//" err_msg ": " ",
//" item_code ": "4,8,3"
// }

[System.Serializable()]
public class RData_GameResult{
    /// <summary>
    /// Only result and cmd are mapped. The item_code list in the reply has no field here.
    /// </summary>
    public string result = "0";
    public string cmd = "0";
}
