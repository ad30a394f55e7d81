/*
 * Holds the daily reward claim response. The deserialized string fields become ints only after
 * Parse runs, and SetTest fills the int values directly without touching the strings.
 */
using UnityEngine;
using MiniJSON;


/// <summary>
/// 
/// 일일 보상 수령 (cmd206)
/// 
///     {
///	"result": "1",
///	"err_code": "0",
///	"cmd": "cmd206",
///    "reward_gold": "200",
///    "reward_gem":"10",
///}
/// </summary>



[System.Serializable()]
public class RData_DailyReward_Gain
{
    public string result = "0";                 
    public string reward_gold = "0";
    public string reward_gem = "0";
    public string message = Msg.Err_Unknown;

    public int result_int { get; private set; }
    public int reward_gold_int { get; private set; }
    public int reward_gem_int { get; private set; }

    // ========================================
    public void Parse()
    {
       // Each int.Parse throws on empty or non-numeric text, so one blank field stops every later
       // field from being set.
       result_int = int.Parse(result);
       reward_gold_int = int.Parse(reward_gold);
       reward_gem_int = int.Parse(reward_gem);
    }

    // ========================================
    // FOR TEST

    internal void SetTest()
    {
        // Sets only the parsed values; the string fields keep their defaults.
        this.result_int = 1;
        this.reward_gold_int = 200;
        this.reward_gem_int = 10;
    }

}
