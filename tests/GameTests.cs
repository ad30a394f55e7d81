/*
 * Plays the Game scene through typed Host lines and session helpers. Each test gets a fresh
 * Session, taken to the lobby in the constructor and disposed afterwards. It enters a stage, then
 * drives taps, touches and waits while asserting judge counts, HUD gauges, result labels and
 * wallet gold. Pm, Player and Pack look the local play state up on each access instead of holding
 * it. Play calls Session.ToGame before PickChallenge, so the challenge panel is closed before
 * UntilFalling watches the chain, and every test ends by asserting that Debug.exceptions is empty.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

// The Game scene through the example's Host (its roots, typed taps and touches), entered from the lobby of a session
// against the server stand-in in-process.
public class GameTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test owns a separate session, which
    /// Dispose releases.
    /// </summary>
    readonly Session m_session = new Session();

    public GameTests() { m_session.ToLobby(); }

    public void Dispose() { m_session.Dispose(); }

    /// <summary>
    /// Looked up on every access, so no reference is held across a retry or a scene change.
    /// </summary>
    static PlayManager Pm { get { return PlayManager.GetInstance(PlayerType.Local); } }
    static GamePlayerInfo Player { get { return GamePlayerInfo.localPlayer; } }
    /// <summary>
    /// Counts packs along the first pipe only; an index past the end throws from the indexer.
    /// </summary>
    static DominoPack Pack(int _n) { return Pm.pipeRoot.allDominoPipe[0].DominoPackAll[_n]; }

    /// <summary>Runs until the pack's domino is falling and this close to the next one.</summary>
    static void UntilFalling(int _pack, float _remainBelow)
    {
        // Both conditions must hold in the same frame: the pack's domino is the last one set
        // playing, and its distance to the next object is below the bound. E.g. UntilFalling(2,
        // 0.25f) waits for pack 2 to come within 0.25; if RunUntil reaches its 20f limit, the
        // Assert fails.
        Assert.True(Engine.RunUntil(() => DominoObject.LastPlayObject == Pack(_pack).dominoObject && Pack(_pack).dominoObject.RemainDistToNextObject < _remainBelow, 20f));
    }

    /// <summary>Picks the first of the three challenges offered at the stage's start.</summary>
    static void PickChallenge()
    {
        // The panel may not exist yet while the stage loads, so the null check comes before
        // IsActive.
        Assert.True(Engine.RunUntil(() => UiStageChallenge.ins != null && UiStageChallenge.ins.IsActive(), 10f));
        Host.Do("tap UiStageChallengeItem.Btn_Select");
        Assert.False(UiStageChallenge.ins.IsActive());
    }

    /// <summary>Enters a stage after the tutorial and picks a challenge.</summary>
    static void Play(int _chapter, int _stage, Difficulty _difficulty = Difficulty.Easy)
    {
        // Play is only valid from the lobby; PickChallenge then waits up to 10f for the panel that
        // entering the stage brings.
        Session.ToGame(_chapter, _stage, 4, _difficulty);
        PickChallenge();
    }

    /// <summary>
    /// The first touch stick is left untouched (miss 1, combo 0). A timed touch gives perfect and
    /// combo 1 and raises life. A touch with nothing in reach adds a miss and drops combo to 0,
    /// while maxCombo keeps 1 and life falls.
    /// </summary>
    [Fact]
    public void J7_TouchesAreJudgedByTimingAndTheHudFollowsComboLifeAndGoal()
    {
        // Stored before the taps, so the stage menu does not refuse 1-2 for an unplayed tutorial.
        LocalPlayer.ins.localDisk.SetTutorialStep(4, LocalPlayer.ins.userCode);   // the tutorial stages played
        foreach (string line in new[] { "tap UiGameModeItem#0.Btn_Click", "tap UiGameStageItem#1.OnClick", "tap UiGameStageItem#1.OnClick",
            "tap UiTutorial.BtnClose" })   // stage 1-2 chosen, started on the second tap, after the how-to-play pages
            Host.Do(line);
        PickChallenge();
        Assert.True(UiLife.Ins.gameObject.activeSelf && UiGoal.Ins.gameObject.activeSelf);
        UntilFalling(2, 0.25f); // the first touch stick went by untouched; the next is about to be hit
        Assert.Equal((1, 0), (Player.judgeData.miss, Player.judgeData.combo));
        Assert.False(UiCombo.Ins.gameObject.activeSelf);
        // Read before the touch, so the later asserts can compare against them: life must rise
        // after a perfect, and the goal bar must grow as the chain moves on.
        float life = Player.lifePersent, goal = UiGoal.Ins.mUiGaolProgressBar.fillAmount;
        // Below 0.95 shows that the earlier miss already cost life, and the gauge must show
        // exactly the stored fraction.
        Assert.True(life < 0.95f && UiLife.Ins.m_gauge.fillAmount == life);
        // The label rounds the fraction to a percent, e.g. life 0.874 gives "UiLife: 87 %".
        Assert.Contains("UiLife: " + Mathf.RoundToInt(life * 100) + " %", Host.Screen_());
        Player.dashEnergy += 100;   // a full gauge turns the dash button on: it does not take the touch on the game screen
        Assert.True(UiBtnDash.ins.btnCollier.enabled);

        // Timed by UntilFalling(2, 0.25f) to land close to the touch stick, which the judge grades
        // perfect.
        Host.Do("touch");
        Assert.Equal((1, 1), (Player.judgeData.perfect, Player.judgeData.combo));
        Assert.True(UiCombo.Ins.gameObject.activeSelf);
        Assert.Equal("1", UiCombo.Ins.mLbCombo.text);
        Assert.True(Player.lifePersent > life && UiLife.Ins.m_gauge.fillAmount == Player.lifePersent);

        life = Player.lifePersent;
        UntilFalling(4, 0.9f);
        Assert.True(UiGoal.Ins.mUiGaolProgressBar.fillAmount > goal);
        Host.Do("touch"); // no touch stick in reach (a toy comes next): a miss
        // maxCombo keeps the best run of 1 even though combo is reset to 0.
        Assert.Equal((1, 2, 0, 1), (Player.judgeData.perfect, Player.judgeData.miss, Player.judgeData.combo, Player.judgeData.maxCombo));
        Assert.False(UiCombo.Ins.gameObject.activeSelf);
        Assert.True(UiLife.Ins.m_gauge.fillAmount < life);
        Assert.Empty(Debug.exceptions);
    }

    /// <summary>Stage 1-6 bought with the cheat's gold (J6).</summary>
    static void Unlock_1_6()
    {
        // The order matters: without the cheat's gold first, the chapter purchase is refused for
        // lack of coins.
        Session.Net((n, r) => n.Send_Cheat(r));
        Session.Net((n, r) => n.BuyChapter_Send(1, 6, r));
    }



    /// <summary>
    /// Plays 1-5 to its clear and skips the sweep, then checks the result labels against the judge
    /// data. A skipped ad then gives nothing, while a finished ad doubles the stage gold. Finally
    /// the locked 1-6 is bought through the result's next button.
    /// </summary>
    [Fact]
    public void J14_J15_StageClearSkipsTheSweepShowsTheResultDoublesTheGoldAfterAnAdAndBuysTheLockedNextStage()
    {
        Session.Net((n, r) => n.Send_Cheat(r));
        // Read after the cheat; every later balance is compared with this base.
        int gold = Gold();
        Play(1, 5);
        Assert.True(Engine.RunUntil(() => Shown(UiTouchToSkip.ins), 60f));
        Assert.True(GameManager.Ins.isStageClear);
        Host.Do("tap UiTouchToSkip.BtnSkip");
        Assert.True(Engine.RunUntil(() => Shown(UiResult.Ins), 5f));
        // The wait lets the result's counters settle before their labels are compared.
        Host.Do("wait 2");
        GameJudgeData jd = Player.judgeData;
        Assert.Equal((jd.perfect + "", jd.good + "", jd.bad + "", jd.miss + ""), (UiResult.Ins.lbPerfect_count.text, UiResult.Ins.lbGood_count.text, UiResult.Ins.lbBad_count.text, UiResult.Ins.lbMiss_count.text));
        Assert.Equal((Player.gold_total.ToString(), Player.totalScore.ToString()), (UiResult.Ins.lbGold_count.text, UiResult.Ins.lbTotalScore.text));
        Assert.True((int)Player.gold_total > 0);

        // Skipped only for this tap; the finally restores Finished even if the tap throws, so the
        // retry below and later tests see a finished ad.
        UnityEngine.Monetization.Monetization.showResult = UnityEngine.Monetization.ShowResult.Skipped;
        try { Host.Do("tap UiResult.BtnGainWithAds"); }
        finally { UnityEngine.Monetization.Monetization.showResult = UnityEngine.Monetization.ShowResult.Finished; }
        Assert.Equal((Msg.ADS_SKIPPED, gold), (Asked(), Gold()));   // no x2 and no result sent
        Host.Do("tap UiAsk.BtnYes");
        Host.Do("tap UiResult.BtnGainWithAds");
        Host.Do("wait 3");
        // The doubled reward: with gold_total 120, the balance is the base plus 240.
        Assert.Equal(gold + 2 * (int)Player.gold_total, Gold());
        // Still locked, because 1-6 has not been bought in this test.
        Assert.True(UiResult.Ins.m_uiResult_btn_nextStage.m_lockObject.activeSelf);
        Host.Do("tap UiGetItem.In_DissMiss");
        Host.Do("tap UiResult.BtnNext");
        // Yes confirms the purchase offer that BtnNext opens while the next stage is locked.
        Host.Do("tap UiAsk.BtnYes");
        Host.Do("wait 2");
        Assert.False(UiResult.Ins.m_uiResult_btn_nextStage.m_lockObject.activeSelf);
        Assert.Equal(gold + 2 * (int)Player.gold_total - GameCost.STAGE_OPEN_COST, Gold());
        // With the lock gone, the same button now enters 1-6 and its challenge panel.
        Host.Do("tap UiResult.BtnNext");
        Assert.True(Engine.RunUntil(() => UiStageChallenge.ins != null && UiStageChallenge.ins.IsActive(), 10f));
        Assert.Equal((1, 6), (LocalPlayer.ins.selectedChapter, LocalPlayer.ins.selectedStage));
        int kept = Gold();
        Assert.False(m_session.ToTitleEnd()); // a new start: the server kept the result's gold and the purchase
        Assert.Equal(kept, Gold());
        Assert.Empty(Debug.exceptions);
    }

    /// <summary>
    /// A notice brought in directly sits over the game, so the pause button does nothing. The real
    /// pause freezes the chain across a wait, Continue moves it again, Retry builds a new
    /// GameManager, and Home returns to the lobby's stage menu.
    /// </summary>
    [Fact]
    public void J12_PauseIsIgnoredUnderAPopupContinuesAndRetries()
    {
        Unlock_1_6();
        Play(1, 6);
        UiAsk.Ins.In_BringIn_Message(Msg.Notice, "popup", AskType.Yes);
        Host.Do("tap UiBtn.BtnClick");
        Assert.False(Shown(UiPause.ins));
        Host.Do("tap UiAsk.BtnYes");

        Host.Do("tap UiBtn.BtnClick");
        Assert.True(Shown(UiPause.ins));
        // The remaining distance marks progress: equal after the wait means paused, different
        // after Continue means running.
        float at = DominoObject.LastPlayObject.RemainDistToNextObject;
        Host.Do("wait 1");
        Assert.Equal(at, DominoObject.LastPlayObject.RemainDistToNextObject);
        Host.Do("tap UiPause.Btn_Continue");
        Assert.False(Shown(UiPause.ins));
        Assert.NotEqual(at, DominoObject.LastPlayObject.RemainDistToNextObject);

        // Kept so the wait below can tell when the retry has built a new GameManager.
        GameManager before = GameManager.Ins;
        Host.Do("tap UiBtn.BtnClick");
        Host.Do("tap UiPause.Btn_Retry");
        Assert.True(Engine.RunUntil(() => GameManager.Ins != before && UiStageChallenge.ins != null && UiStageChallenge.ins.IsActive(), 10f));
        Host.Do("tap UiStageChallengeItem#0.Btn_Select");
        Host.Do("tap UiBtn.BtnClick");
        Host.Do("tap UiPause.Btn_Home");
        Assert.True(Engine.RunUntil(() => Shown(UiGameStagePack.ins), 15f));   // home: the stage menu of the lobby
        Assert.Empty(Debug.exceptions);
    }

    /// <summary>
    /// On Hard with no touches, life runs out to game over. The result then hides the next-stage
    /// button, and BtnGainCoin adds single gold_total. A retry plays to a second result, whose shop
    /// button opens the lobby shop.
    /// </summary>
    [Fact]
    public void J14_LifeRunningOutIsGameOverAndTheResultRetries()
    {
        Unlock_1_6();
        Play(1, 6, Difficulty.Hard);
        // Nothing is touched, so misses drain life; up to 90f is allowed.
        Assert.True(Engine.RunUntil(() => Shown(UiGameOver.ins), 90f));
        Assert.True(Player.IsLifeZero() && !GameManager.Ins.isStageClear);
        Assert.True(Engine.RunUntil(() => Shown(UiResult.Ins), 10f));
        Host.Do("wait 2");
        Assert.False(UiResult.Ins.m_uiResult_btn_nextStage.gameObject.activeSelf);
        int gold = Gold();
        Host.Do("tap UiResult.BtnGainCoin");
        Host.Do("wait 2");
        // Without the ad the reward is single: base plus gold_total.
        Assert.Equal(gold + (int)Player.gold_total, Gold());
        GameManager before = GameManager.Ins;
        Host.Do("tap UiResult.BtnRetry");
        Assert.True(Engine.RunUntil(() => GameManager.Ins != before && UiStageChallenge.ins != null && UiStageChallenge.ins.IsActive(), 10f));
        Host.Do("tap UiStageChallengeItem#0.Btn_Select");
        // The retried run is also left untouched and must reach its result within 120f.
        Assert.True(Engine.RunUntil(() => Shown(UiResult.Ins), 120f));
        Host.Do("wait 2");
        Host.Do("tap UiResult.BtnGainCoin");
        Host.Do("tap UiGetItem.In_DissMiss");
        Host.Do("tap UiResult.BtnShop");
        Assert.True(Engine.RunUntil(() => Shown(UiShop.ins), 15f));   // the shop of the lobby
        Assert.Empty(Debug.exceptions);
    }
}
