/*
 * Keeps an id and password in static fields that can be randomized, and saves them to, loads them
 * from or clears them in PlayerPrefs under two fixed keys.
 */
using UnityEngine;

public class EditorHelper
{
    const string KeyId = "dk3idk2odoi2";
    const string KeyPw = "dowkdowkeeid";

    public static string id = "dev";
    public static string pw = "YOUR_DEV_PASSWORD";

    public static void SetIdPwRandom()
    {
        id = PUtil.RankdomString(8);
        pw = PUtil.RankdomString(8);
    }

    public static bool hasIdPw
    {
        get
        {
            // Both values must be non-empty, so after LoadIdPw with nothing saved this is false.
            if(id.Equals("") || pw.Equals(""))
            {
                return false;
            }
            return true;
        }
    }

    public static void LoadIdPw()
    {
        id = PlayerPrefs.GetString(KeyId, "");
        pw = PlayerPrefs.GetString(KeyPw, "");
    }

    public static void ClearIdPw()
    {
        // Only the stored values are blanked; the static fields keep their contents.
        PlayerPrefs.SetString(KeyId, "");
        PlayerPrefs.SetString(KeyPw, "");

        PlayerPrefs.Save();
    }

    public static void SaveIdPw()
    {
        PlayerPrefs.SetString(KeyId, id);
        PlayerPrefs.SetString(KeyPw, pw);

        PlayerPrefs.Save();
    }
}
