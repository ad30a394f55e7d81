using UnityEngine;
using MiniJSON;


/// <summary>
/// 
/// cmd : "cmd205"
/// result : "" 1 이면 보상 가능, 0 이면 보상 불가능
/// count : "출석체크 일수"
/// reward_gold : "값"
/// reward_gem : "값"
/// err msg : "TRY_AGAIN_LATER"
/// 
/// 
/// 일일 보상 정보 확인
///  
///  결과 예시
///  {
///	"result": "1",
///	"err_code": "0",
///	"count": "10",
///	"cmd": "cmd205",
///    "reward_gold": "200",
///    "reward_gem":"10",
///}
/// </summary>
///

[System.Serializable()]
public class RData_Daily_Reward_Check{

    public string cmd = "cmd205";               
    public string result = "0";                 
    public string count = "0";
    public string reward_gold = "0";
    public string reward_gem = "0";
    public string message = Msg.Err_Unknown;

    public int result_int { get; private set; }
    public int count_int { get; private set; }
    public int reward_gold_int { get; private set; }
    public int reward_gem_int { get; private set; }

    public int week { get; private set; }
    public int day { get; private set; }

    // ========================================
    public void Parse()
    {
        // week and day are derived from count_int, so Cal_Week_Day must run after count is parsed.
        result_int = int.Parse(result);
        count_int = int.Parse(count);
        reward_gold_int = int.Parse(reward_gold);
        reward_gem_int = int.Parse(reward_gem);
        Cal_Week_Day();
    }

    // Day는 출석 일수 기준이며, 일주일 7일이 지나면 리셋된다.
    // week :  몇 주차 인지.
    // day   :  그 주의 몇일 째 인지 (1 ~ 7)

    private void Cal_Week_Day()
    {
        // Splits the count into a 1-based week and a day from 1 to 7. Count 10 gives week 2, day
        // 3; count 7 gives week 1, day 7. Count 0 gives week 1, day 0.
        int _week = (count_int - 1) / 7;
        int _day = count_int - (_week * 7);

        this.week = _week + 1;
        this.day = _day;
    }

    // FOR TEST
    internal void SetTest()
    {
        // Sets week and day directly and leaves count and count_int untouched.
        this.result = "1";
        this.result_int = 1;

        this.week = 4;
        this.day = 6;
    }


  }
