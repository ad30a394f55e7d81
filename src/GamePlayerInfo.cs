/*
 * Holds one player's in-game state: life, the dash gauge and stored dashes, the last played domino
 * object, judge data and the final gold and score. Energy written to dashEnergy turns into
 * dashCount in 100-point steps. Both dash setters raise change events so listeners can follow.
 * SetLife must run before lifePersent or ChangeLife, because it sets the maximum. Only the local
 * player is registered, through MakeLocalPlayer.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class GamePlayerInfo
{
	public static GamePlayerInfo localPlayer{ get; private set; }

	private static Dictionary<PlayerType, GamePlayerInfo> mDicPlayerInfo = new Dictionary<PlayerType, GamePlayerInfo> ();
	/// <summary>
	/// Call once, since a second call throws on the existing Local key.
	/// </summary>
	public static void MakeLocalPlayer()	{
		localPlayer = new GamePlayerInfo ();
		mDicPlayerInfo.Add (PlayerType.Local, localPlayer); 
	}
	public static GamePlayerInfo GetPlayerInfo(PlayerType type)	{
		// Throws KeyNotFoundException for a type that was never registered.
		return mDicPlayerInfo [type];
	}

	public DominoObject lastDominoObject_stickOrToy;
	public event Action<DominoObject> onChangedDominoObject = (DominoObject obj) => {};
	DominoObject mLastPlayObject;
	public DominoObject lastPlayObject{ 
		get{ 
			return mLastPlayObject;
		}
		set{ 
			mLastPlayObject = value;
			// Fires on every assignment, even when the same object is set again.
			onChangedDominoObject (mLastPlayObject);
		}
	}
	public float lifeEnergy;
	float m_lifeEnergyMax;
	public int mDashCount;
	internal float gaugeDash {
		get {
			// Progress toward the next dash as a fraction, e.g. 30 energy gives 0.3.
			return mDashEnergy / 100f;
		}
	}
	internal bool isMaxDash {
		get {
			return mDashCount >= GameSetting.DashEngeryMax;
		}
	}
	public int mDashEnergy;
	public PlayManager playerManager;

	public int totalScore {
		private set;
		get;
	}

	public int gold_total{private set;get;}
	public int gold_chapter{private set; get;}
	public int gold_miniGame{private set; get;}
	public int gold_stageChallenge{private set; get;}

	public int GetGold_NoChallenge () {
		// Gold from everything except the stage challenge, never below 0.
		return Math.Max (gold_total - gold_stageChallenge, 0);
	}

	public void SetGameResultData (Difficulty _difficulty, int _gold_base, int _gold_miniGame, int _gold_stageChallenge) {
		totalScore = 0;
		gold_chapter = _gold_base;
		gold_miniGame = _gold_miniGame;
		gold_stageChallenge = _gold_stageChallenge;
		gold_total = gold_chapter + gold_miniGame + gold_stageChallenge;

		float _difficultyFactor = GameValue.DifficultyToScoreFactor (_difficulty);
		float _perfectScore = judgeData.GetPerfectScore ();
		float _goodScore = judgeData.GetGoodScore ();
		float _badScore = judgeData.GetBadScore ();
		float _missScore = judgeData.GetMissScore ();
		int _maxCombo_bonus_n = Chart_Character.dicData [playCharacterId].maxcombo_bonus;
		float _maxComboScore = judgeData.GetMaxComboScore (_maxCombo_bonus_n);
		float _dashScore = m_dashUsedCount * Chart_Character.dicData [playCharacterId].dash_bonus_score;

		// Sums the judge scores, the max-combo score, the dash bonus (dashes used times the
		// character's per-dash score) and all gold. It scales the sum by difficulty, clamps it at
		// 0 and rounds up. playCharacterId must exist in Chart_Character.dicData.
		float _total = _perfectScore + _goodScore + _badScore + _missScore + _maxComboScore + _dashScore + gold_total;
		_total *= _difficultyFactor;

		if (_total < 0) {
			_total = 0;
		}
		totalScore = (int)System.Math.Ceiling(_total);
	}

	public int playCharacterId = 1;

	public int dashEnergy
	{
		get
		{
			return mDashEnergy;
		}
		set
		{
			// While the gauge is locked the write is dropped and no event fires.
			if (lockDashGauge.isLock)
				return;
			
			mDashEnergy = value;

			// Only one 100-point chunk converts per write, e.g. setting 130 adds a dash and leaves
			// 30.
			if(mDashEnergy >= 100)
			{
				dashCount ++;
				mDashEnergy -= 100;

				if (dashCount > GameSetting.DashEngeryMax)
				{
					dashCount = GameSetting.DashEngeryMax;
				}
			}

			onChangedDashValue.Invoke (this);
		}
	}

	public int dashCount 
	{
		get
		{
			return mDashCount;
		}
		set
		{
			mDashCount = value;

			if (mDashCount > GameSetting.DashEngeryMax)
				mDashCount = GameSetting.DashEngeryMax;

			onDashChanged.Invoke (this);
		}
	}

	public void UseDashPower()
	{
		// Count is cleared first, so onDashChanged fires before the energy reset; a locked gauge
		// keeps its energy.
		dashCount = 0;
		dashEnergy = 0;
	}



	public float lifePersent { get { return lifeEnergy / m_lifeEnergyMax; } }

	public GameLock lockDashGauge = new GameLock ();

	public GameJudgeData judgeData = new GameJudgeData ();

	public void ChangeLife(float v)
	{
		lifeEnergy += v;

		if(lifeEnergy < 0f)
		{
			lifeEnergy = 0f;
		}
		else if(lifeEnergy > m_lifeEnergyMax)
		{
			lifeEnergy = m_lifeEnergyMax;
		}
	}

	public bool IsLifeZero()
	{
		return lifeEnergy <= 0;
	}

	internal void SetLife (float _life, Difficulty _defficulty)
	{
		lifeEnergy = _life;
		m_lifeEnergyMax = _life;

		// The maximum stays full while Hard starts at 30% and Normal at 50%, rounded up. For
		// example, 15 gives 5 on Hard and 8 on Normal. Other difficulties start full.
		switch (_defficulty) {
		case Difficulty.Hard:
			lifeEnergy = Mathf.CeilToInt((lifeEnergy * 0.3f));
			break;
		case Difficulty.Normal:
			lifeEnergy = Mathf.CeilToInt((lifeEnergy * 0.5f));
			break;
		}
	}

	public event Action<GamePlayerInfo> 
		onDashChanged = (GamePlayerInfo obj) => {},
		onChangedDashValue = (GamePlayerInfo obj) => {}
	;

	int m_dashUsedCount;

	internal void SetDashUsedCount (int _v) {
		m_dashUsedCount = _v;
	}
		
	public void PlusDashUsedCount (int _n) {
		m_dashUsedCount += _n;
	}

	public int GetDashUsedCount () {
		return m_dashUsedCount;
	}
}
