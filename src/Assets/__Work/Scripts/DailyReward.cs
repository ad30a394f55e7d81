/// <summary>
/// Tracks whether the daily and rank rewards were collected today by comparing a stored date string
/// with PRealDate.ToYYMMDD(). Each date is cached in a static field. The cache is read from
/// PlayerPrefs on the first check while it is empty. The Update methods write the date to both the
/// cache and PlayerPrefs.
/// </summary>
public class DailyReward
{
	public static string daily_lastGainRealDate;
	public static string rank_lastGainRealDate;
	private const string KEY_LASTGAINDAY_DAILY = "37_daily";
	private const string KEY_LASTGAINDAY_RANK = "37_rank";




	private static string Get_Rank_LastGainRealDate()
	{
		return rank_lastGainRealDate;
	}

	private static bool IsNextDay_Daily()
	{
		string now = PRealDate.ToYYMMDD();
		return !daily_lastGainRealDate.Equals( now );
	}

	private static bool IsNextDay_Rank()
	{
		string now = PRealDate.ToYYMMDD();
		return !rank_lastGainRealDate.Equals( now );
	}

	private static string GetKey_LastGainDay_Rank()
	{

		return KEY_LASTGAINDAY_RANK;
	}
	private static string GetKey_LastGainDay_Daily()
	{

		// Appending the user code keeps each account's daily record under its own key, while the
		// rank key has no suffix.
		return KEY_LASTGAINDAY_DAILY + LocalPlayer.ins.userCode;
	}

	public static bool IsGainedToday_Daily()
	{
		if(string.IsNullOrEmpty (daily_lastGainRealDate)) {
			// A missing key falls back to Const.BAD_STRING rather than an empty string, so later
			// checks do not reload PlayerPrefs.
			daily_lastGainRealDate = UnityEngine.PlayerPrefs.GetString( GetKey_LastGainDay_Daily(), Const.BAD_STRING );
		}
		if(daily_lastGainRealDate.Equals (PRealDate.ToYYMMDD()) )
			return true;
		return false;
	}

	public static bool IsGainedToday_Rank()
	{
		if( string.IsNullOrEmpty (rank_lastGainRealDate) ) {
			Set_Rank_LastGainRealDate(UnityEngine.PlayerPrefs.GetString( GetKey_LastGainDay_Rank(), Const.BAD_STRING ));
		}
		if( Get_Rank_LastGainRealDate().Equals (PRealDate.ToYYMMDD()) )
			return true;
		return false;
	}

	public static void UpdateGainDay_Daily()
	{
		daily_lastGainRealDate = PRealDate.ToYYMMDD();
		UnityEngine.PlayerPrefs.SetString( GetKey_LastGainDay_Daily(), daily_lastGainRealDate );
	}
	private static void Set_Rank_LastGainRealDate( string _s ) {
		rank_lastGainRealDate = _s;
	}
	public static void UpdateGainDay_Rank()
	{
		rank_lastGainRealDate = PRealDate.ToYYMMDD();
		UnityEngine.PlayerPrefs.SetString( GetKey_LastGainDay_Rank(), rank_lastGainRealDate );
	}
}
