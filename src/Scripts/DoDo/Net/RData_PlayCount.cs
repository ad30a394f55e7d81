using MiniJSON;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 	{
///	"result": "1",
///	"err_code": "0",
///    "message": "",
///	"cmd": "cmd211",
///	"size": "3",
///	"list": 
///	[
///		{
///			"chapter_code": "7",
///			"no": "3",
///			"use_count": "13",
///			"high_score": "989",
///			"count": "14"
///		},
///	]
/// }
/// </summary>



[System.Serializable()]
public class RData_PlayCount{

    //"result": "성공 or 실패",
    //"err_code": "에러코드",
    //"message": "에러메시지",
    //"cmd": "cmd211",
    //"size": "데이터 갯수",
    //"list": 
    //[
		
    //    {
    //        "chapter_code": "챕터코드",
    //        "no": "고유번호",
    //        "use_count": "사용한 횟수",
    //        "high_score": "최고기록",
    //        "count": "시도 횟수"
    //    },
	//]

    //결과는 Factory-ModeItem_Data에서 처리한다.

    public string cmd = "";
    public string size = "0";
    public string result = "";
    public string message = "";


    /// <summary>
    /// Starts empty, so Parse() on a fresh instance only converts result.
    /// </summary>
    public List<RData_PlayCount_List> list = new List<RData_PlayCount_List>();


    public int result_int { get; private set; }

    public void Parse(){
        // result is parsed before the entries. A non-numeric result throws before any entry's
        // Parse() runs.
        result_int = int.Parse(result);

        for( int i = 0 ; i < list.Count ; i++){
            list[i].Parse();
        }
    }
}

[System.Serializable()]
public class RData_PlayCount_List{
    public string chapter_code = "1";     // 챕터코드
    public string high_score =  "0";          // 최고 기록
    public string use_count =  "0";           // 사용한 횟수
    public string no =  "1";                  // 고유번호
    public string count =  "0";               // 시도 횟수

    /// <summary>
    /// Converts nothing. Every entry field is still a string after Parse().
    /// </summary>
    public void Parse(){

    }
}
