public enum PlayerType
{
    Local,
}

// what sits in a DominoPack slot
public enum DominoType
{
    None,
    Stick,
    Toy,
    Empty,
}

// the ground under a pack
public enum LandType
{
    Normal,
    Dash,
    BackDash,
    Stream,
}

public enum Difficulty
{
    Easy = 1,
    Normal = 2,
    Hard = 3,
}

// how tightly Runner.SetTRS makes a target follow a point
public enum TightType
{
    None,
    There,
    Tight,
}

// the timing grade of a touch
public enum HitJudgeType
{
    Null,
    Perfect,
    Good,
    Bad,
    Miss,
    Dash,
}

// the place of a stick in a stream (a swipe chain)
public enum StreamType
{
    Null,
    Start,
    Loop,
    End,
}

public enum DominoRotaionType
{
    Free,
    Limit,
}

public enum DirectionType
{
    Left,
    Right,
}

public enum eStartValueApplyType
{
    Once,
    Loop,
}

// the chapter of the main stages (chapter 1 holds the tutorial stages)
public static class StageMode
{
    public const int MAIN = 1;
}

// a price: the currency and the amount
public class GameMoney
{
    public MoneyType moneyType;
    public int cost;
}
