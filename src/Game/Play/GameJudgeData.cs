/*
 * Tallies the judgement counts and combo for one play, and turns the counts into score parts by
 * multiplying them by constant factors and rounding up.
 */
using UnityEngine;

public class GameJudgeData  {
	

	public int perfect;
	public int good;
	public int bad;
	public int miss;
    public int maxCombo;

    /// <summary>
    /// Backing value for combo; maxCombo is only raised through the combo setter, never lowered
    /// there.
    /// </summary>
    int mCombo;
	/// <summary>
	/// Assigning combo also updates the peak: combo 5 then 0 leaves maxCombo at 5, and a later
	/// combo of 7 raises it to 7.
	/// </summary>
	public int combo {
		get { return mCombo; }
		set {
			mCombo = value;
			if(maxCombo < mCombo)
			{
				maxCombo = mCombo;
			}

		} }

	
	internal void ResetData()
	{
		perfect = 0;
		good = 0;
		bad = 0;
		miss = 0;
        // maxCombo is zeroed before combo, so the combo = 0 assignment that follows leaves it at
        // 0.
        maxCombo = 0;
		combo = 0;
        
    }

	/// <summary>
	/// Each Get*Score method rounds up with CeilToInt, so a product of 4.5 scores 5.
	/// </summary>
	public int GetPerfectScore()
	{
		return Mathf.CeilToInt(perfect * Const.SCORE_PERFECT_FACTOR);
    }
	public int GetGoodScore()
	{
		return Mathf.CeilToInt(good * Const.SCORE_GOOD_FACTOR);
	}

	/// <summary>
	/// _bonus is added to maxCombo before the factor is applied, so it scales the same way as real
	/// combo.
	/// </summary>
	public int GetMaxComboScore(int _bonus)
	{
		return Mathf.CeilToInt((maxCombo + _bonus) * Const.SCORE_MAXCOMBO_FACTOR);
    }
	internal int GetBadScore()
	{
		return Mathf.CeilToInt(bad * Const.SCORE_BAD_FACTOR);
    }
	public int GetMissScore()
	{
		return Mathf.CeilToInt(miss * Const.SCORE_MISS_FACTOR);
    }
}
