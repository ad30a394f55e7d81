using UnityEngine;
/// <summary>
/// Tuning values. DOMINO_PHYICS_OFF_TIME and LIFE_ENERGY_MAX are static fields rather than const,
/// so they can change at run time, and Initlize overwrites LIFE_ENERGY_MAX.
/// </summary>
public class GameSetting
{
    ///도미노 스틱이 자동 회전하는 초당 각도, 이 수치는 조금씩 빨라진다.
    public const float DOMINO_STICK_ROT_SPEED_BASE = 200f;

    /// 모션 실패 했을 떄 각도
    public const float DOMINO_STICK_ROT_SPEED_MISS = 50f;

    /// 이 숫자를 넘지는 않는다.
    public const float DOMINO_STICK_ROT_SPEED_MAX = 350f;

    /// 근접해서 터질 때 초당 회전 각도.
    public const float DOMINO_STICK_ROT_SPEED_CRASH = 200f;

    ///도미노 스틱이 터질 때마다 DOMINO_STICK_ROT_SPEED_BASE + (DOMINO_STICK_ROT_SPEED_PLUS*터진 횟수)
    public const float DOMINO_STICK_ROT_SPEED_PLUS = 10;

    ///도미노 정령 달리는 속도.
    public const float RUNNER_DASH_SPEED = 10f;

    ///도미노 스틱의 대쉬 각도.
    public const float DOMINO_STICK_ROT_SPEED_DASH = 700;
    public const float DOMINO_STICK_ROT_SPEED_BACK_DASH = 50;

    /// Stick이 넘어질 때 사라지는 페이드 시간
    public const float DOMINO_FADE_OUT_TIME = 0.5f;

    /// 달리기 모드에서 걸을 때 도미노 팩이 몇배 빨리 움직이는지.
    public const float DOMINO_FOLLOW_RUNNER_SPEED_CAM = 10;

    /// 전환을 하지 않고 도미노 팩이 몇배 빨리 움직이는지.
    public const float DOMINO_FOLLOW_DOMINO_SPEED_CAM = 10;

	/// <summary>
	/// 캐릭터 최대 대시 횟수
	/// </summary>
	public const int DashEngeryMax = 3;

	/// <summary>
	/// 뽑기 할때 필요한 gold
	/// </summary>
	public const int GACHA_GOLD = 1000;

    /// <summary>
    /// 1대1 대전에서 한 칸의 도미노가 다리에 죽지 않고 물리엔진이 켜졌음을 알려준다. <br /> 
    /// 한번 켜지면 이 시간만큼 껏다켰다가 계속한다. 
    /// </summary>
    public static float DOMINO_PHYICS_OFF_TIME = 2f;

    /// <summary>
    /// 1대1 대전에서 한 칸의 도미노가 다리에 죽지 않고 물리엔진이 켜졌음을 알려줄 맥스.
    /// </summary>
    public static float LIFE_ENERGY_MAX = 100;

    /// <summary>
    /// {0} takes the language suffix from LocalLanguage. The template passes through AppSetting.Url
    /// before it is formatted.
    /// </summary>
    const string URL_TERMS_OF_SERVICE = "http://203.0.113.10/policy/domi-termsofservice-{0}.html";
    const string URL_PRIVACY_POLICY = "http://203.0.113.10/policy/domi-policy-{0}.html";


    /// <summary>
    /// Call this before reading LIFE_ENERGY_MAX, otherwise the default of 100 stays.
    /// </summary>
    internal static void Initlize()
    {
        LIFE_ENERGY_MAX = Chart_Setting.GetFloat("hp_energy_max");
    }

    public static string GetUrlTermsOfService()
    {
        return string.Format(AppSetting.Url(URL_TERMS_OF_SERVICE), LocalLanguage.GetSuffixForPolicy());
    }

    public static string GetUrlPrivacyPolicy()
    {
        return string.Format(AppSetting.Url(URL_PRIVACY_POLICY), LocalLanguage.GetSuffixForPolicy());
    }

    public const string SETTING_LAST_CHAPTER = "last_cahpter";
    public const string SETTING_LAST_STAGE = "last_stage";

    /// <summary>
    /// Stage and chapter numbers start at 1 and go up to 10.
    /// </summary>
    public const int MAX_STAGE = 10;
    public const int MAX_CHAPTER = 10;
    public const int FIRST_STAGE = 1;
    public const int FISRT_CHAPTER = 1;

    public const int DOMINO_TOY_MINIGAME = 5;
    public const int DOMINO_TOY_EXIT = 999;

    public const int CHARACTER_ID_LAMA = 1;
    public const int TUTO_STEP_END = 4;
    public const int USER_MODE_BASE_COIN = 30;
}
