using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The in-game jobs through GameManager's own start (Co_Initlize, Co_Play) on the frame loop, in the Game scene entered
// through the example's Host from the lobby of a session against the server stand-in.
public class GameJobsTests : IDisposable
{
    readonly Session m_session = new Session();
    PlayManager pm;
    DominoPack[] packs;

    /// <summary>
    /// xUnit makes a new instance for every test, so each test starts in the lobby of its own
    /// session and Dispose ends that session.
    /// </summary>
    public GameJobsTests() { m_session.ToLobby(); }

    public void Dispose() { m_session.Dispose(); }

    // stage 1-n as the lobby leaves it chosen (the tutorial played), or with no stage the game the lobby's taps started
    void LoadGame(int _stage = 0)
    {
        if (_stage > 0) Session.ToGame(1, _stage);
        // The game counts as loaded once the pick of missions shows.
        Assert.True(Engine.RunUntil(() => UiStageChallenge.ins != null && UiStageChallenge.ins.IsActive(), 10f));
        pm = PlayManager.GetInstance(PlayerType.Local);
        // The packs of the first pipe are 0-based here, while TouchPerfect counts them from 1.
        packs = pm.pipeRoot.allDominoPipe[0].DominoPackAll.ToArray();
    }

    static UiStageChallengeItem[] Missions()
    {
        return UiStageChallenge.ins.GetComponentsInChildren<UiStageChallengeItem>().Where(i => i.gameObject.activeInHierarchy).ToArray();
    }

    // a tap on the mission's button; the run starts once the pick has closed
    void Pick(UiStageChallengeItem _item)
    {
        _item.Btn_Select();
        Assert.True(Engine.RunUntil(() => DominoObject.LastPlayObject == packs[0].dominoObject, 5f));
    }

    static bool Shows(MonoBehaviour _view, string _text)
    {
        return _view.GetComponentsInChildren<UILabel>().Any(l => l.gameObject.activeInHierarchy && l.text == _text);
    }

    void TouchPerfect(int _pack)
    {
        // The touch comes when the runner is on the pack's domino and less than 0.25 from the next
        // object, which this test takes as Perfect timing.
        Assert.True(Engine.RunUntil(() => DominoObject.LastPlayObject == packs[_pack - 1].dominoObject
            && packs[_pack - 1].dominoObject.RemainDistToNextObject < 0.25f, 10f));
        // Press and release each get a frame of their own, so each is seen.
        Input.Press(Vector3.zero); Engine.Step(); Input.Release(); Engine.Step();
    }

    // the chain's end (toy 999) clears the stage; the sweep over the map is skipped with a touch
    static void ReachResult()
    {
        Assert.True(Engine.RunUntil(() => UiTouchToSkip.ins.gameObject.activeSelf, 20f));
        Assert.True(Engine.RunUntil(() => UiResult.Ins.gameObject.activeSelf, 40f));   // the sweep over the map ends by itself
        Assert.True(GameManager.Ins.isStageClear);
    }

    [Fact]
    public void StageChallengeOneOfThreeIsPickedItsProgressShowsAndItsRewardReachesTheResult()
    {
        LoadGame(1);
        UiStageChallengeItem[] offered = Missions();
        Assert.Equal(new[] { 1, 2, 3 }, offered.Select(i => i.m_chart.difficulty).OrderBy(d => d));

        Input.Key(KeyCode.Escape); Engine.Run(0.5f); // the back key only asks for a pick
        Assert.True(UiAsk.Ins.gameObject.activeSelf && Shows(UiAsk.Ins, Msg.CHALLENGE_PLEASE_SELECT));
        Assert.True(UiStageChallenge.ins.IsActive());
        // The Yes answer only closes the ask; the pick stays open.
        UiAsk.Ins.BtnYes(); Engine.Run(0.5f);

        UiStageChallengeItem perfect = offered.Single(i => i.m_chart.code == 1); // Perfect touches
        Pick(perfect);
        Assert.False(UiStageChallenge.ins.IsActive());
        Assert.True(Shows(UiStageChallengeSimple.ins, " (0/" + perfect.m_chart.value + ")"));
        TouchPerfect(2);
        // A single Perfect touch fulfils this mission here.
        Assert.True(Shows(UiStageChallengeSimple.ins, "(1/1)"));

        ReachResult();
        Assert.Equal(perfect.m_chart.reward_coin, GamePlayerInfo.localPlayer.gold_stageChallenge);
        Assert.True(Shows(UiResult.Ins, string.Format(Msg.STAGE_CHALLENGE_RESULT_REWARD, perfect.m_chart.reward_coin)));
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void DashBurstsTheDominoesWithEnergyAndSaysWhyNotWithout()
    {
        LoadGame(1);
        Pick(Missions()[0]);
        var judged = new System.Collections.Generic.List<(HitJudgeType, DominoStick)>();
        pm.onJudged += (t, s) => judged.Add((t, s));

        UiBtnDash.ins.BtnDashCall(); // no energy yet
        Assert.True(Shows(UiSystemMessage.Ins, Msg.Dash_NotEnoughEnergy));
        pm.playerInfo.dashEnergy += 100; // what seven Perfect touches fill
        Assert.True(UiBtnDash.ins.btnCollier.enabled);
        Assert.True(Engine.RunUntil(() => !pm.dashLock.isLock, 2f)); // the start toy's bonus touch time
        UiBtnDash.ins.BtnDashCall();
        Assert.True(pm.runner.IsDash);
        Assert.Equal(0, pm.playerInfo.dashCount);
        Assert.False(UiBtnDash.ins.btnCollier.enabled);
        Assert.True(Engine.RunUntil(() => !pm.runner.IsDash, 5f));
        Assert.Equal((HitJudgeType.Perfect, packs[2].DominoStick_unSafe), judged.First()); // the touch stick burst by the dash
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void DashOnAToyItCannotCrashSaysSo()
    {
        Session.Net((n, r) => n.Send_Cheat(r));
        // Stage 1-6 is bought before it is loaded, with gold from the cheat command.
        Session.Net((n, r) => n.BuyChapter_Send(1, 6, r));
        LoadGame(6);
        Pick(Missions()[0]);
        pm.playerInfo.dashEnergy += 100;
        // The test waits until toy 2, the toy it dashes on, is the last played object.
        Assert.True(Engine.RunUntil(() => pm.playerInfo.lastPlayObject is DominoToy && ((DominoToy)pm.playerInfo.lastPlayObject).toyId == 2, 20f));
        UiBtnDash.ins.BtnDashCall();
        Assert.True(Shows(UiSystemMessage.Ins, Msg.Dash_CannotOnToy));
        Assert.False(pm.runner.IsDash);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void ToyFiveStartsTheMiniGameItsCoinsAreCollectedAndTheRunResumesToTheResult()
    {
        UnityEngine.Random.InitState(1); // the coins' pattern and the field's turn are drawn (some draws still leave the steering below empty-handed)
        LoadGame(5);
        Pick(Missions()[0]);
        Assert.True(Engine.RunUntil(() => MiniGame1.ins.isStarted, 20f));
        Assert.Equal(5, ((DominoToy)DominoObject.LastPlayObject).toyId);
        Assert.True(UiMiniGameCoinGet.ins.gameObject.activeSelf);

        // The loop is capped at 2400 frames and ends once pack 10 (index 9) is reached.
        for (int frame = 0; frame < 2400 && DominoObject.LastPlayObject != packs[9].dominoObject; frame++) // the run goes on after toy 5
        {
            MiniGame_Player player = MiniGame_Player.ins; // a tap turns the ship up or down: the player steers to the next coin
            Vector3 ship = player != null ? player.transform.localPosition : Vector3.zero;
            MiniGame_Coin next = MiniGame_Coins.ins == null ? null : MiniGame_Coins.ins.GetComponentsInChildren<MiniGame_Coin>()
                .Where(c => c.transform.localPosition.x > ship.x).OrderBy(c => c.transform.localPosition.x).FirstOrDefault();
            // A tap comes only when the sign of the height gap equals minus the ship's x scale,
            // for example a coin above (+1) and a scale of -1.
            if (next != null && player.enabled && Math.Sign(next.transform.localPosition.y - ship.y) == -player.shipTransform.localScale.x)
            { Input.Press(Vector3.zero); Engine.Step(); Input.Release(); }
            Engine.Step();
        }
        Assert.Equal(packs[9].dominoObject, DominoObject.LastPlayObject);
        int coins = MiniGame1.Get_Collected_Gold();
        Assert.True(coins > 0);
        Assert.Equal(coins.ToString(), UiMiniGameCoinGet.ins.m_lbCount.text);
        // The coin counter is hidden again once the run has resumed.
        Assert.False(UiMiniGameCoinGet.ins.gameObject.activeSelf);
        ReachResult();
        Assert.Equal(coins, GamePlayerInfo.localPlayer.gold_miniGame);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void UserMapOneIsPlayedToItsEndAtHardAndTheRequestRowOpensTheCafeInstead()
    {
        foreach (string line in new[] { "tap UiGameModeItem#1.Btn_Click", "tap UiGameModeItem#1.Btn_Click", "wait 1", "tap UiUserModeListItem#1.BtnClick" })
            Host.Do(line);
        // Row 1 is the request row: it calls executeMenu(587) and the scene stays Main, so no game
        // starts.
        Assert.Equal(("executeMenu(587)", "Main"), (GLink.calls.Last(), SceneManager.GetActiveScene().name));
        Host.Do("tap UiUserModeListItem#0.BtnClick");
        // No stage is given, so this is the game that tapping row 0 started.
        LoadGame();
        Assert.StartsWith("user_1_1", DominoPipeRoot.Ins.name);
        // User maps are played at Hard.
        Assert.Equal(Difficulty.Hard, GameManager.GetDifficultyByMode());
        Pick(Missions()[0]);
        ReachResult();
        Assert.Equal(30, GamePlayerInfo.localPlayer.gold_chapter);
        Assert.Empty(Debug.exceptions);
    }
}
