using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// The data tables ship as Resources/Chart/<name>.txt: tab-separated, the first line the column names, one row a line.
public class Chart_Manager
{
    static bool m_initlized;

    // every table but Chart_Lng (it has its own Ready), once; then the settings that read them
    public static void IntilizeCommon()
    {
        if (m_initlized == false)
            Load();
        GameSetting.Initlize();
    }

    static void Load()
    {
        Chart_Setting.Load();
        Chart_Judge.Load();
        Chart_Stage.Load();
        Chart_Character.Load();
        Chart_Gacha.Load();
        Chart_Shop_Jem.Load();
        Chart_StageChallenge.Load();
        Chart_UserMap.Load();
        Chart_DailyReward.Load();
        m_initlized = true;
    }

    // the rows of a table by the int of its key column, in the file's order
    internal static Dictionary<int, T> ReadDic<T>(string _name, string _key, Func<ChartRow, T> _make)
    {
        var dic = new Dictionary<int, T>();
        foreach (var row in Read(_name))
            dic.Add(row.Int(_key), _make(row));
        return dic;
    }

    internal static List<ChartRow> Read(string _name)
    {
        var rows = new List<ChartRow>();
        string[] lines = Resources.Load<TextAsset>("Chart/" + _name).text.Replace("\r", "").Split('\n');
        string[] columns = lines[0].Split('\t');
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Length == 0)
                continue;
            string[] cells = lines[i].Split('\t');
            var row = new ChartRow();
            for (int c = 0; c < columns.Length; c++)
                row[columns[c]] = c < cells.Length ? cells[c].Replace("\\n", "\n") : "";
            rows.Add(row);
        }
        return rows;
    }
}

// one line of a table: cell text by column name
public class ChartRow : Dictionary<string, string>
{
    public int Int(string _column) { return int.Parse(this[_column], CultureInfo.InvariantCulture); }
    public float Float(string _column) { return float.Parse(this[_column], CultureInfo.InvariantCulture); }
}
