/*
 * Holds the character list response. Each entry keeps its character code as text and turns it into
 * an int when GetCharCode is called.
 */
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

//{
//	"cmd": "cmd005",
//	"result" : "1",
//	"err_code" : "0",
//	"err_msg" : "",
//	"list": 
//	[
//		{
//			"char_code":"1",
//			"gold":"500",
//			"day_gold":"60",
//			"token":"10",
//			"day_token":"10"
//		},
//	]
//}


[System.Serializable()]
public class RData_GetCharacterList {
    public string cmd = "0";
    public string result = "0";
    public List<RData_GetCharacterList_Character> list;
}

[System.Serializable()]
public class RData_GetCharacterList_Character
{
    public string char_code = "";

    internal int  GetCharCode()
    {
        // There is no fallback here, so the empty default code makes int.Parse throw.
        return int.Parse( this.char_code );
    }
}
