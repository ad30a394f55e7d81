using UnityEngine;
using MiniJSON;

/*
 
    구매시 구매 후 잔액을 조회
    
    user_code : 유저 코드,
    chapter_code : 챕터 코드
    stage_num:스테이지 번호
    login_key:  (time + user_code  + sns_kind + sns_key) 를  base64 md5로 인코딩
     */

[System.Serializable]
public class SData_BuyChapter
{
    public string cmd = "cmd013";
    public string user_code;
    public string chapter_code = "1";
    public string stage_num = "1";
    public string login_key;

    /// <summary>
    /// Both getters parse on every read and throw when the field is not an integer string.
    /// </summary>
    public int stage_num_int { get { return int.Parse(stage_num); } }
    public int chapter_code_int { get { return int.Parse(chapter_code); } }
}
