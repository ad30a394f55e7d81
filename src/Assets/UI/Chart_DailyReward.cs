/*
 * Reads the attendance rewards keyed by the day column. Each row's item_category picks which field
 * gets item_value, so Gem with 50 gives reward_gem 50 and reward_gold 0. Any other category leaves
 * both at 0, and an unknown category name makes Enum.Parse throw.
 */
using System;
using System.Collections.Generic;

// the 28 days of the attendance reward as shown (Resources/Chart/Chart_DailyReward.txt); the server pays
public class Chart_DailyReward
{
    public static Dictionary<int, Chart_DailyReward_Data> dicData = new Dictionary<int, Chart_DailyReward_Data>();

    internal static void Load()
    {
        dicData = Chart_Manager.ReadDic("Chart_DailyReward", "day", row => {
            var category = (eItemCategory)Enum.Parse(typeof(eItemCategory), row["item_category"]);
            return new Chart_DailyReward_Data {
                reward_gold = category == eItemCategory.Gold ? row.Int("item_value") : 0,
                reward_gem = category == eItemCategory.Gem ? row.Int("item_value") : 0,
            };
        });
    }
}

public class Chart_DailyReward_Data
{
    public int reward_gold;
    public int reward_gem;
}
