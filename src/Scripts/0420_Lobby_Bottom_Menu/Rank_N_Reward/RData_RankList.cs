/*
 * Holds the ranking list response. Its fields are filled by deserialization, and each entry turns
 * its character code into an int on demand.
 */
using System.Collections.Generic;
using UnityEngine;


// {
//  "cmd": "cmd202",
//  "result": "1",
//  "err_code": "0",
//  "err_msg": "",
//  "size ": "100",   100명
//  "rank_list" : 
//            [ 
//             {
//               "rank": "1",
//               "user_code": "유저 코드",
//               "nick_name"; "유저 닉네임",
//               "score": "스코어"
//               "char_code" : '1'
//             },
//    ] 
// }

[System.Serializable]
public class RData_RankList{
    public string cmd = "0";
    public string size = "0";
    public string result = "0";
    public string message = Msg.Err_Unknown;

    public List<RData_RankList_Rank> rank_list;
}


[System.Serializable]
public class RData_RankList_Rank{
    public string rank;
    public string user_code;
    public string nick_name;
    public string score;
    public string char_code = "1";

    /// <summary>
    /// An empty or null char_code falls back to Chart_Character.START_ID. Any other value goes
    /// through int.Parse, which throws on text that is not an integer.
    /// </summary>
    public int GetCharCode()
    {
        if(string.IsNullOrEmpty(char_code))
        {
            return Chart_Character.START_ID;
        }
        return int.Parse( char_code );
    }
}
