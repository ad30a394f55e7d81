/// <summary>
/// Holds fixed display strings, most of them string.Format patterns whose {0} and {1} slots are
/// filled by callers; for example N_X_BN with "Gem" and 3 gives "Gem(x3)", and N_N with 3 and 10
/// gives "(3/10)".
/// </summary>
public class MsgFixed {
    public const string N_X_BN = "{0}(x{1})";
    public const string N_X_B = "{0}({1})";
    public const string X_STAGE_X = "{0}-{1}";
    public const string N_N = "({0}/{1})";
    /// <summary>
    /// Puts a bracketed tag before each slot, so 5 and 2 give the first tag, "5+", the second tag,
    /// then "2".
    /// </summary>
    public const string N_PLUS_N_RESULT = "[A6FCFEFF]{0}+[FFF92FFF]{1}";
    public const string PLUS_X = "+{0}";
    public const string MULTI_X = "x{0}";
    public const string VERSION_X = "VER {0}";
    public const string STAGE_INFO_STAGEMODE = "STAGE MODE {0}-{1}";
    public const string X_JEM = "{0} GEM";
    public const string DESC_CHAR_PERFECT_HP = "Perfect hp +{0}";
    public const string DESC_CHAR_GOOD_HP = "Good hp +{0}";
    public const string DESC_CHAR_Bad_HP = "Bad hp +{0}";
    public const string DESC_CHAR_Miss_HP = "Miss hp +{0}";
    public const string DESC_CHAR_Dash_HP = "Dash hp +{0}";
    public const string DESC_CHAR_DASH_SCORE = "Dash score +{0}";
    public const string DESC_CHAR_MAXCOMBO_BONUS = "Bonus Maxcombo +{0}";
    public const string DIFFICULTY_EASY = "Easy";
    public const string DIFFICULTY_NORMAL = "Normal";
    public const string DIFFICULTY_HARD = "Hard";
    public const string MPAY = "M.Pay";
    public const string UNKNOWN = "Unknown";
}
