/// <summary>
/// Static helpers that turn game values into display text, mostly by choosing a message constant
/// for an enum or code and filling in numbers with string.Format. Unknown difficulties and buy
/// types fall back to the unknown-error message, while unknown challenge codes produce literal text
/// instead. StageChallenge_GoalValue joins a goal text with its progress suffix.
/// </summary>
public class GameDesc
{
    public static string DifficultyToString(Difficulty _difficulty)
    {
        switch (_difficulty)
        {
            case Difficulty.Easy:
                return MsgFixed.DIFFICULTY_EASY;
            case Difficulty.Normal:
                return MsgFixed.DIFFICULTY_NORMAL;
            case Difficulty.Hard:
                return MsgFixed.DIFFICULTY_HARD;
            default:
                return Msg.Err_Unknown;
        }
    }

    public static string GetLackMessageByBuyTYpe(string _buyType)
    {
        switch (_buyType)
        {
            case Const.BUY_TYPE_GOLD:
                return Msg.NET_ERR_COIN_LACK;
            case Const.BUY_TYPE_JEM:
                return Msg.NET_ERR_JEM_LACK;
            case Const.BUY_TYPE_MPAY:
                return Msg.NET_ERR_MPAY_LACK;
            default:
                return Msg.Err_Unknown;
        }
    }

    /// <summary>
    /// Code 6 maps to the CHALLENGE_GOAL_6_1 message. Any code outside 1 to 6 returns the
    /// four-letter text null, not a null reference.
    /// </summary>
    public static string StageChallenge_Goal(int _code)
    {
        switch (_code)
        {
            case 1:
                return Msg.CHALLENGE_GOAL_1;
            case 2:
                return Msg.CHALLENGE_GOAL_2;
            case 3:
                return Msg.CHALLENGE_GOAL_3;
            case 4:
                return Msg.CHALLENGE_GOAL_4;
            case 5:
                return Msg.CHALLENGE_GOAL_5;
            case 6:
                return Msg.CHALLENGE_GOAL_6_1;
            default:
                return "null";
        }
    }

    /// <summary>
    /// The _gameMode argument is not read. The difficulty comes from GameManager, and its score
    /// factor is appended through the MULTI_X format.
    /// </summary>
    public static string Get_Desc_Difficulty(eModeList _gameMode)
    {
        Difficulty difficulty = GameManager.GetDifficultyByMode();

        return DifficultyToString(difficulty) + string.Format(MsgFixed.MULTI_X, GameValue.DifficultyToScoreFactor(difficulty));
    }

    public static string Stage_CurrentStage(eModeList _gameMode)
    {
        switch (_gameMode)
        {
            case eModeList.Stage:
                // Chapter 2, stage 5 reads as Stage 2-5.
                return string.Format("Stage {0}-{1}", LocalPlayer.ins.selectedChapter, LocalPlayer.ins.selectedStage);
            case eModeList.User:
                return LocalPlayer.ins.selectedUserMapData.Name;
            default:
                return "";
        }
    }

    /// <summary>
    /// Codes 1 to 5 give a progress suffix such as " (3/10)" for 3 of 10. Code 6 gives no suffix,
    /// and other codes give " null".
    /// </summary>
    public static string StageChallenge_Value(int _code, int _current_value, int _value)
    {
        switch (_code)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                return string.Format(" ({0}/{1})", _current_value, _value);
            case 6:
                return "";
        }
        return " null";
    }

    /// <summary>
    /// Example: code 2 with 3 of 10 yields the second goal text followed by " (3/10)".
    /// </summary>
    internal static string StageChallenge_GoalValue(int _code, int _current_value, int _value)
    {
        return StageChallenge_Goal(_code) + StageChallenge_Value(_code, _current_value, _value);
    }

    /// <summary>
    /// Only gems and gold have a unit; other categories return an empty string.
    /// </summary>
    public static string GetUnit(eItemCategory _category)
    {
        switch(_category)
        {
            case eItemCategory.Gem:
                return Msg.UNIT_JEM;
            case eItemCategory.Gold:
                return Msg.UNIT_GOLD;
        }
        return "";
    }

    /// <summary>
    /// Reads the HP bonus stored for a Perfect judgment and fills it into the description format.
    /// The Good, Bad and Miss variants below do the same for their own judgment.
    /// </summary>
    internal static string Character_Ability_Perfect(Chart_Character_Data _data)
    {
        return string.Format(MsgFixed.DESC_CHAR_PERFECT_HP, _data.dicJudgeBonusHp[HitJudgeType.Perfect]);
    }

    internal static string Character_Ability_Good(Chart_Character_Data _data)
    {
        return string.Format(MsgFixed.DESC_CHAR_GOOD_HP, _data.dicJudgeBonusHp[HitJudgeType.Good]);
    }

    internal static string Character_Ability_Bad(Chart_Character_Data _data)
    {
        return string.Format(MsgFixed.DESC_CHAR_Bad_HP, _data.dicJudgeBonusHp[HitJudgeType.Bad]);
    }

    internal static string Character_Ability_Miss(Chart_Character_Data _data)
    {
        return string.Format(MsgFixed.DESC_CHAR_Miss_HP, _data.dicJudgeBonusHp[HitJudgeType.Miss]);
    }

    /// <summary>
    /// Dash descriptions use the character's flat dash values instead of the per-judgment table.
    /// </summary>
    internal static string Character_Ability_Dash(Chart_Character_Data _data)
    {
        return string.Format(MsgFixed.DESC_CHAR_Dash_HP, _data.dash_bonus_hp);
    }

    public static string Character_Ability_Dash_Score(Chart_Character_Data _data)
    {
        return string.Format(MsgFixed.DESC_CHAR_DASH_SCORE, _data.dash_bonus_score);
    }
    
    public static string Character_Ability_MaxComboBonus(Chart_Character_Data _data)
    {
        return string.Format(MsgFixed.DESC_CHAR_MAXCOMBO_BONUS, _data.maxcombo_bonus);
    }

    /// <summary>
    /// The amount goes through PUtil.ToMoney before formatting, and the unit comes from GetUnit.
    /// The shop, reward and ranking variants differ only in their message format.
    /// </summary>
    public static string ItemGet_Ads(GetItemData _data)
    {
        return string.Format(Msg.DESC_ITEM_GET_ADS, PUtil.ToMoney(_data.value), GetUnit(_data.itemCategory));
    }

    public static string ItemGet_Shop(GetItemData _data)
    {
        return string.Format(Msg.DESC_ITEM_GET_SHOP, PUtil.ToMoney(_data.value), GetUnit(_data.itemCategory));
    }

    public static string ItemGet_Reward(GetItemData _data)
    {
        return string.Format(Msg.DESC_ITEM_GET_REWARD, PUtil.ToMoney(_data.value), GetUnit(_data.itemCategory));
    }

    public static string ItemGet_Ranking(GetItemData _data)
    {
        return string.Format(Msg.DESC_ITEM_GET_RANKING, PUtil.ToMoney(_data.value), GetUnit(_data.itemCategory));
    }
}
