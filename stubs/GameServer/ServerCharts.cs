// A stand-in for the game's server (not the real one): the rows of the game's own chart files
// (Resources/Chart/*.txt, tab-separated, the first line the column names) that the server's answers must agree with.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public class ServerCharts
{
    public List<Dictionary<string, string>> character, gacha, shopJem, dailyReward, userMap;

    public ServerCharts(string _folder)
    {
        _folder = _folder ?? Find(Directory.GetCurrentDirectory());
        character = Read(_folder, "Chart_Character");
        gacha = Read(_folder, "Chart_Gacha");
        shopJem = Read(_folder, "Chart_Shop_Jem");
        dailyReward = Read(_folder, "Chart_DailyReward");
        userMap = Read(_folder, "Chart_UserMap");
    }

    /// <summary>Resources/Chart in the working directory or the nearest folder above it.</summary>
    static string Find(string _dir)
    {
        for (DirectoryInfo d = new DirectoryInfo(_dir); d != null; d = d.Parent)
        {
            string path = Path.Combine(d.FullName, "Resources", "Chart");
            if (Directory.Exists(path)) return path;
        }
        throw new DirectoryNotFoundException("no Resources/Chart above " + _dir + "; give the folder with --charts");
    }

    static List<Dictionary<string, string>> Read(string _folder, string _name)
    {
        string[] lines = File.ReadAllLines(Path.Combine(_folder, _name + ".txt")).Where(l => l.Trim().Length > 0).ToArray();
        string[] head = lines[0].Split('\t').Select(h => h.Trim()).ToArray();
        var rows = new List<Dictionary<string, string>>();
        foreach (string line in lines.Skip(1))
        {
            string[] cells = line.Split('\t');
            var row = new Dictionary<string, string>();
            for (int i = 0; i < head.Length; i++) row[head[i]] = i < cells.Length ? cells[i].Trim() : "";
            rows.Add(row);
        }
        return rows;
    }

    public static int Int(Dictionary<string, string> _row, string _column)
    {
        return int.Parse(_row[_column]);
    }
}
