// The state of every FSM/PFSM. A machine starts at NULL; the names that objects wait on before they start
// (NONE, None, START, INIT, READY, NOT_READY, NOT_PLAY) are that same first state.
public enum State
{
    NULL = 0,
    NONE = NULL,
    None = NULL,
    START = NULL,
    INIT = NULL,
    READY = NULL,
    NOT_READY = NULL,
    NOT_PLAY = NULL,

    INITLIZE,
    PLAY,
    STOP,
    SUCCESS,
    WAITING,
    ForceOut,
    BRING_IN,
    DISS_MISS,

    LOGO_PLAY_LOGO,
    MainScene_ModeSelect,
    MainScene_Mode_Stage,
    MainScene_Mode_User,
    MainScene_Shop,
    MainScene_Gacha,
    MainScene_Option,
    MainScene_Ranking,
    MAIN_PLAY_GAME,

    GameScene_Retry,
    GameScene_GoHome,
    GM_PLAY,
    GM_GAME_OVER,
    GM_SEND_GAME_RESULT,
    MINI_GAME,
    MINI_GAME_INITLIZE,
    MINI_GAME_PLAY,
    MINI_GAME_END,

    RUNNER_IDLE,
    RUNNER_FOLLOW,
    RUNNER_DASH,
    RUNNER_HIDE,

    TOUCH_TOUCHABLE,
    ReadyToCrash,
    BonusTouchTime,
}
