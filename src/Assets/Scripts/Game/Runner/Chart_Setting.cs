/*
 * Keeps the setting table's values as floats by key; Load fills the lookup and GetFloat reads it.
 */
using System.Collections.Generic;

// key/value settings of the play (Resources/Chart/Chart_Setting.txt)
public class Chart_Setting
{
    static Dictionary<string, float> m_dicValue = new Dictionary<string, float>();

    internal static void Load()
    {
        m_dicValue = new Dictionary<string, float>();
        foreach (var row in Chart_Manager.Read("Chart_Setting"))
            m_dicValue[row["key"]] = row.Float("value");
    }

    public static float GetFloat(string _key)
    {
        // An unknown key throws KeyNotFoundException; a key repeated in the file keeps its last
        // value.
        return m_dicValue[_key];
    }
}
