/*
 * Loads the challenge missions by id and picks out the tutorial ones. LAST_ID comes from the row
 * count, so it equals the highest id only when the ids run from 1 to n without gaps.
 */
using System.Collections.Generic;

// the stage challenge missions (Resources/Chart/Chart_StageChallenge.txt), ids 1..LAST_ID
public class Chart_StageChallenge
{
    public static Dictionary<int, Chart_StageChallenge_Data> dicData = new Dictionary<int, Chart_StageChallenge_Data>();
    public static int LAST_ID;

    internal static void Load()
    {
        dicData = Chart_Manager.ReadDic("Chart_StageChallenge", "id", row => new Chart_StageChallenge_Data {
            id = row.Int("id"),
            code = row.Int("code"),
            value = row.Int("value"),
            difficulty = row.Int("difficulty"),
            reward_coin = row.Int("reward_coin"),
            tutorial = row.Int("tutorial") == 1,
        });
        LAST_ID = dicData.Count;
    }

    // the missions offered on the tutorial stages
    public static List<Chart_StageChallenge_Data> GetTutorialMission()
    {
        var list = new List<Chart_StageChallenge_Data>();
        // Builds a new list on each call, so a caller may change it without touching dicData; with
        // no tutorial rows the list is empty.
        foreach (var data in dicData.Values)
        {
            if (data.tutorial)
                list.Add(data);
        }
        return list;
    }
}

public class Chart_StageChallenge_Data
{
    public int id;
    // StageChallengeMission: 1 perfect, 2 perfect+good, 3 max combo, 4 dash, 5 coins, 6 all dominoes
    public int code;
    public int value;
    public int difficulty;
    public int reward_coin;
    /// <summary>
    /// True only where the tutorial cell is 1; any other number reads as false.
    /// </summary>
    public bool tutorial;
}
