/*
 * Holds one entry of the chapter list. Its fields stay strings, and each getter parses its field
 * on every call, so the result always follows the current text.
 */
using UnityEngine;



//"chapter_code" : " 1",
//"user_code": " 6",
//"name": "스테이지 1",
//"name_en": "Stage 1",
//"value": "100",
//"stage" : "10"

    [System.Serializable()]
public class RData_ListUserChapter {

    public string chapter_code = "1";
    public string name = "";
    public string name_en = "";
    public string value = "0";
    public string stage = "1";
    public string high_score = "0";
    public string score = "0";

    // ==============================

    public int GetChapterCode()
    {
        return int.Parse( chapter_code ); 
    }

    internal int GetStage()
    {
        return int.Parse(stage);
    }

    internal int GetScore()
    {
        // int.Parse throws if the text is empty or not an integer.
        return int.Parse(score);
    }

    internal int GetHighScore()
    {
        return int.Parse(high_score);
    }
}
