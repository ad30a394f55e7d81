using System.Collections.Generic;

// the game's texts by id, one column per language (Resources/Chart/Chart_Lng.txt); Msg reads them
public class Chart_Lng
{
    static Dictionary<int, string> m_dicText;
    static string m_language;

    // loads the column of LocalLanguage once, again after the language has changed
    public static void Ready()
    {
        string language = LocalLanguage.GetSuffix_Language();
        if (m_dicText != null && m_language == language)
            return;
        var dic = new Dictionary<int, string>();
        foreach (var row in Chart_Manager.Read("Chart_Lng"))
            dic[row.Int("key")] = row[language];
        m_dicText = dic;
        m_language = language;
    }

    public static string Get(int _id)
    {
        if (m_dicText == null)
            Ready();
        string text;
        return m_dicText.TryGetValue(_id, out text) ? text : _id.ToString();
    }
}
