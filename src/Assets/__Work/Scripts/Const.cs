public class Const {
	#region 기본 텍스트
	/// <summary>
	/// 0 means unknown, which is kept apart from -1, the bad marker.
	/// </summary>
	public const int INDEX_NULL = 0;					// 알수없는 값
	public const int BAD_SCORE = -1;					// 잘못된 스코어
	public const int BAD_INDEX = -1;					// 잘못된 인덱스
	/// <summary>
	/// This has the same text as FLAG_OFF, so once stored the two cannot be told apart.
	/// </summary>
	public const string BAD_STRING = "-1";               // 잘못된 문자열

	/// <summary>
	/// String flags use "-1" for off, while STRING_FALSE uses "0". Do not compare one set against
	/// the other.
	/// </summary>
	public const string FLAG_OFF = "-1";                 // 플래그 OFF
	public const string FLAG_ON = "1";					// 플래그 ON
	/// <summary>
	/// The int flags use 0 for off, unlike the string FLAG_OFF.
	/// </summary>
	public const int FLAG_OFF_INT = 0;
	public const int FLAG_ON_INT = 1;

	public const string STRING_TRUE = "1";
	public const string STRING_FALSE = "0";

	public const string MODE_STAGE = "1";                // 스테이지 모드

	public const int BASE_CHARACTER = 1;                 // 튜토리얼 캐릭터

	public const int ItemCode_Gold = 1;                  // 골드 아이템
	public const int ADS_BONUS_GAMERESULT = 2;           // 게임결과 광고보너스
	public const int DASH_MAX = 3;                       // 대쉬횟수

	public const string BUY_TYPE_GOLD = "2";             // 골드구입
	public const string BUY_TYPE_JEM = "1";              // 젬구입
	public const string BUY_TYPE_MPAY = "3";             // m페이구입

	public const float SCORE_PERFECT_FACTOR = 2f;        // 스코어 퍼펙트 비율
	public const float SCORE_GOOD_FACTOR = 1.5f;         // 스코어 굿 비율
	/// <summary>
	/// The bad and miss factors are negative, so they take away from the score instead of adding to
	/// it.
	/// </summary>
	public const float SCORE_BAD_FACTOR = -1f;           // 스코어 배드 비율
	public const float SCORE_MISS_FACTOR = -2f;          // 스코어 미스 비율
	public const float SCORE_MAXCOMBO_FACTOR = 10f;      // 스코어 최대콤보 비율
	public const float SCORE_COIN_FACTOR = 1f;			// 스코어 코인 비율

	public const int CHARACTER_SKILL_0_NULL = 0;         // 캐릭터 스킬0 없음
	public const int CHARACTER_SKILL_1_DASH_TO_HP = 1;   // 캐릭터 스킬1 대쉬가 HP로
	public const int CHARACTER_SKILL_2_DASH_TO_DASHGAUGE = 2; // 캐릭터 스킬2 대쉬가 대쉬게이지로

	public const int MINIGAME_PLACE_COIN = 100;          // 코인 놓기 수량
	public const int MINIGAME_PLACE_COIN_PATTERN_01 = 11; // 코인 놓기 패턴01 수량

	public const string MECON_WALLET_PACKAGE_NAME = "wallet.meconcash.app.meconcashwallet"; //mecon패키지명
	/// <summary>
	/// This is kept as text rather than a number. The value is 10^8.
	/// </summary>
	public const string SATOSI = "100000000";

	/// <summary>
	/// Unlike the other flag names, this value ends in a 1. Code that uses it matches by value, not
	/// by constant name.
	/// </summary>
	public const string FLAG_TUTORIAL_WATCHED = "FLAG_TUTORIAL_WATCHED1";
	public const string FLAG_STAGE_TUTORIAL_WATCHED = "FLAG_STAGE_TUTORIAL_WATCHED";

    public const string FLAG_TUTORIAL_1 = "FLAG_TUTORIALx_1"; // 튜토리얼 1
    public const string FLAG_TUTORIAL_2 = "FLAG_TUTORIALx_2"; // 튜토리얼 2
    public const string FLAG_TUTORIAL_3 = "FLAG_TUTORIALx_3"; // 튜토리얼 3
    public const string FLAG_TUTORIAL_4 = "FLAG_TUTORIALx_4"; // 튜토리얼 4
    public const string FLAG_TUTORIAL_5 = "FLAG_TUTORIALx_5"; // 튜토리얼 5

    public const int CHAR_INDEX_13_BEAR = 13; // 곰 캐릭터 번호
    #endregion
}
