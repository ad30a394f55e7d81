/*
 * Holds the chapter info response with the user's chapter list. Parse turns only result into
 * result_int, and each chapter entry converts its own fields through its getters.
 */
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

/*

    "err_code": "0", 
    "result": "1", 
    "cmd": "cmd013", 
    "list_user_chapter" :  [ {
                                "chapter_code":" 1", 
                                "user_code": " 6", 
                                "name": "스테이지 1", 
                                "value": "100", 
                                "stage": "10"
                            }
*/


[System.Serializable()]
public class RData_GetChapterInfo{
    public string result = "0";
    public string cmd = "0";
    public List<RData_ListUserChapter> list_user_chapter;

    public int result_int { get; private set; }

    public void Parse()
    {
        // result_int stays 0 until this runs.
        result_int = int.Parse(result);
    }
}
