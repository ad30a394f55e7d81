/*
 * Keeps the last login's user code and SNS kind and key in static fields, mirrored to PlayerPrefs
 * under fixed keys, with "-1" meaning no value. LoadFromLocal fills the fields, SaveLocal writes
 * them back, and Clear resets both sides to "-1".
 */
using UnityEngine;

public class BackupLoginInfo {
    public static string userCode = "-1";
    internal static string snsKind = "-1";
    internal static string snsKey = "-1";

    /// <summary>
    /// True once userCode holds anything but "-1"; the SNS kind and key are not checked.
    /// </summary>
    internal static bool hasLoginInfo {
        get
        {
            if (userCode.Equals("-1")) return false;
            return true;
        }
    }

    public static void LoadFromLocal() {
        // Missing keys fall back to "-1", so a fresh install reads as having no login info.
        userCode = PlayerPrefs.GetString("domidomi_user_code205", "-1");
        snsKind = PlayerPrefs.GetString("domidomi_sns_kind205", "-1");
        snsKey = PlayerPrefs.GetString("domidomi_sns_key205", "-1");
    }
    public static void SaveLocal() {
        PlayerPrefs.SetString("domidomi_user_code205", userCode);
        PlayerPrefs.SetString("domidomi_sns_kind205", snsKind);
        PlayerPrefs.SetString("domidomi_sns_key205", snsKey);
    }
    internal static void Clear() {
        PlayerPrefs.SetString("domidomi_user_code205", "-1");
        PlayerPrefs.SetString("domidomi_sns_kind205", "-1");
        PlayerPrefs.SetString("domidomi_sns_key205", "-1");
        userCode = "-1";
        snsKind = "-1";
        snsKey = "-1";
    } 

    /// <summary>
    /// 로그인 정보의 로컬 정보와 다른가 비교하기 위해 사용합니다. 기기 변경등의 사용자 행동 탐지를 위해 사용합니다.
    /// </summary>
    internal static bool IsSameInfo(string _snsKind, string _snsKey) {
        if (!snsKind.Equals(_snsKind)) return false;
        if (!snsKey.Equals(_snsKey)) return false;
        return true;
    }
}
