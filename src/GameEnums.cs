/// <summary>
/// Declares shared enumerations for game modes, item categories, results, scenes, shop menus,
/// buttons, bundles and money types, plus string codes for login providers.
/// </summary>
public enum eModeList
{
    Null = 0,
    /// <summary>
    /// None is an alias of Null, so both compare equal as 0, and Stage starts at 1.
    /// </summary>
    None = Null,
    Stage,
    User,
    Extra1,
    Extra2,
}

public enum eItemCategory
{
    Null = 0,
    Gold,
    Gem,
    MPay,
    GameItem,
    Character,
    RpgCharacter,
    EvenuteCharacter,
}

public enum ResultType
{
    Success,
    Fail,
    Server,
    UnityAds,
}

public enum SceneName
{
    None,
    MapTool,
    Main,
    Game,
}

public enum eShopMenu
{
    Jem,
    CharacterJem,
    CharacterMPay,
}

public enum BtnType
{
    NaverCafe,
    Gacha,
    Ranking,
    Setting,
    Notice,
    DailyReward,
}

public enum BundleType
{
    TutorialImage,
}

public enum MoneyType
{
    Gold,
    Gem,
}

public static class SnsType
{
    public const string GOOGLE = "GO";
    public const string GUEST = "GU";
    public const string KAKAO = "KA";
}
