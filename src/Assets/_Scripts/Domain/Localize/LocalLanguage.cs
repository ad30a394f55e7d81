/*
 * Resolves the active language and turns it into file suffixes and a language pack URL. The choice
 * is stored as an int in PlayerPrefs, and the system language is used until something is saved.
 */
using UnityEngine;

public class LocalLanguage
{
    /// <summary>
    /// The PlayerPrefs key under which the chosen language's enum value is stored.
    /// </summary>
    const string Key = "asoiejfonnodjf2";
    public static SystemLanguage currentLanguage {
        get
        {
            int _l = PlayerPrefs.GetInt(Key, -1);
            // -1 is the default returned when nothing has been saved, so the device's system
            // language applies.
            if (_l == -1)
                return Application.systemLanguage;
            return (SystemLanguage)_l;
        }
        set
        {
            PlayerPrefs.SetInt(Key, (int)value);
        }
    }

    public static string GetSuffixForPolicy()
    {
        // Policy documents only distinguish Korean; every other language gets "en".
        switch (LocalLanguage.currentLanguage)
        {
            case SystemLanguage.Korean:return "ko";
            default:
                break;
        }
        return "en";
    }

    public static string GetSuffix_Language()
    {
        switch (LocalLanguage.currentLanguage)
        {
            case SystemLanguage.Korean: return "ko";
            case SystemLanguage.English: return "en";
            case SystemLanguage.Indonesian: return "id";
            case SystemLanguage.Thai: return "th";
            case SystemLanguage.Vietnamese: return "vi";
            case SystemLanguage.Japanese: return "jp";
            // All three Chinese variants share "cn", and unlisted languages fall back to "en".
            case SystemLanguage.Chinese: 
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional: return "cn";
            default:
                break;
        }
        return "en";
    }

    internal static string Get_CurrentLanguagePackURL()
    {
        // The base address goes through AppSetting.Url, and then "lng_" and the suffix are
        // appended, so Korean ends in "lng_ko".
        return AppSetting.Url("http://203.0.113.10/files-domi/lng_pack_android/") + "lng_" + GetSuffix_Language();
    }
}
