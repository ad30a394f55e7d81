/*
 * Turns a hit grade into a life change for a difficulty; Load must fill the table from the
 * "Chart_Judge" chart before JudgeToHeart reads it.
 */
using System;
using System.Collections.Generic;

// life change of each touch grade, one column per difficulty (Resources/Chart/Chart_Judge.txt)
public class Chart_Judge
{
    static Dictionary<HitJudgeType, ChartRow> m_dicData = new Dictionary<HitJudgeType, ChartRow>();

    internal static void Load()
    {
        m_dicData = new Dictionary<HitJudgeType, ChartRow>();
        foreach (var row in Chart_Manager.Read("Chart_Judge"))
            m_dicData[(HitJudgeType)Enum.Parse(typeof(HitJudgeType), row["judge"])] = row;
    }

    public static int JudgeToHeart(HitJudgeType _judge, Difficulty _difficulty)
    {
        // The column is the difficulty's name in lower case; a grade with no row throws
        // KeyNotFoundException.
        return m_dicData[_judge].Int(_difficulty.ToString().ToLowerInvariant());
    }
}
