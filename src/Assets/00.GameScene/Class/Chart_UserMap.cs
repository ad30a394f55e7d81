/*
 * Loads the user-map table into dicData, keyed by id, through Chart_Manager.ReadDic; each Load
 * builds a new dictionary and replaces the old one.
 */
using System.Collections.Generic;

// the user-mode maps (Resources/Chart/Chart_UserMap.txt): map Map/user_<chapter>_<stage>; domino_id 0 proposes a map on the cafe
public class Chart_UserMap
{
    public static Dictionary<int, Chart_UserMap_Data> dicData = new Dictionary<int, Chart_UserMap_Data>();

    internal static void Load()
    {
        // A repeated id throws from Dictionary.Add inside ReadDic, and a non-numeric cell in any
        // int column throws from int.Parse.
        dicData = Chart_Manager.ReadDic("Chart_UserMap", "id", row => new Chart_UserMap_Data {
            id = row.Int("id"),
            chapter = row.Int("chapter"),
            stage = row.Int("stage"),
            Name = row["name"],
            background_id = row.Int("background_id"),
            domino_id = row.Int("domino_id"),
        });
    }
}

public class Chart_UserMap_Data
{
    public int id;
    public int chapter;
    public int stage;
    public string Name;
    public int background_id;
    public int domino_id;
}
