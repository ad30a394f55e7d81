using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The in-game jobs through GameManager's own start (Co_Initlize, Co_Play) on the frame loop, in a Game scene built as
// the start (example/Host.cs) builds it: each root from its description Resources/Scene/Game/<root> inside Engine.Load.
public class GameJobsTests
{
    static readonly string[] s_roots = { "GameManager", "PUiRoot", "PUiCam", "PGameCam", "GameEvent", "SceneResources", "BGMBox", "BGMUserMode",
        "CameraImageEffect", "DamagedCameraEffect", "Dmonino_ToyCrash_TouchSystem", "DominoCameraZoom", "DominoGuideLine", "DominoPlayJudge",
        "DominoRotationManager", "GameCanvasViewer", "GameEffect", "GuideBlinkIntegratedManagement", "StageChallenge", "MiniGame1", "MiniGameBackground",
        "MiniGame_CamMove", "UiMiniGameCoinGet", "UiBtnDash", "UiBtnOption", "UiCombo", "UiDeviceStaus", "UiGoal", "UiLife", "UiStage", "UiStageChallenge",
        "UiStageChallengeSimple", "UiSystemMessage", "UiTouchToSkip", "UiGameOver", "UiPause", "UiResult", "UiTutoArrow", "UiTutoFocus", "UiTutoInput",
        "UiTutoMessage", "UiTutoTouch" };

    PlayManager pm;
    DominoPack[] packs;

    // the lobby's part (tutorial done, the stage or user map chosen), then the Game scene as MainScene.Co_StartGame loads it
    void LoadGame(eModeList _mode, int _chapter, int _stage)
    {
        Debug.exceptions.Clear();
        LocalLanguage.currentLanguage = SystemLanguage.English;
        Chart_Manager.IntilizeCommon();
        Chart_Lng.Ready();
        LocalPlayer.Ready();
        LocalPlayer.ins.localDisk.SetTutorialStep(4, LocalPlayer.ins.userCode);
        LocalPlayer.ins.SetStage(_chapter, _stage);
        LocalPlayer.ins.Set_UserMap_Info(Chart_UserMap.dicData[1]);
        GameManager.SetGameMode(_mode);
        SceneManager.Register("Game", () => { foreach (string r in s_roots) Spawn(r); });
        SceneManager.LoadNow("Game");
        Assert.True(Engine.RunUntil(() => UiStageChallenge.ins.IsActive(), 5f));
        pm = PlayManager.GetInstance(PlayerType.Local);
        packs = pm.pipeRoot.allDominoPipe[0].DominoPackAll.ToArray();
    }

    static void Spawn(string _root)
    {
        GameObject go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Scene/Game/" + _root));
        go.name = _root;
        Type t = typeof(GameManager).Assembly.GetType(_root);
        if (go.GetComponent(t) == null) go.AddComponent(t);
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
        Assert.True(Engine.RunUntil(() => DominoObject.LastPlayObject == packs[_pack - 1].dominoObject
            && packs[_pack - 1].dominoObject.RemainDistToNextObject < 0.25f, 10f));
        Input.Press(Vector3.zero); Engine.Step(); Input.Release(); Engine.Step();
    }

    // the chain's end (toy 999) clears the stage; the sweep over the map is skipped with a touch
    static void ReachResult()
    {
        Assert.True(Engine.RunUntil(() => UiTouchToSkip.ins.gameObject.activeSelf, 20f));
        UiTouchToSkip.ins.BtnSkip();
        Assert.True(Engine.RunUntil(() => UiResult.Ins.gameObject.activeSelf, 5f));
        Assert.True(GameManager.Ins.isStageClear);
    }

    [Fact]
    public void StageChallengeOneOfThreeIsPickedItsProgressShowsAndItsRewardReachesTheResult()
    {
        LoadGame(eModeList.Stage, 1, 1);
        UiStageChallengeItem[] offered = Missions();
        Assert.Equal(new[] { 1, 2, 3 }, offered.Select(i => i.m_chart.difficulty).OrderBy(d => d));

        Input.Key(KeyCode.Escape); Engine.Run(0.5f); // the back key only asks for a pick
        Assert.True(UiAsk.Ins.gameObject.activeSelf && Shows(UiAsk.Ins, Msg.CHALLENGE_PLEASE_SELECT));
        Assert.True(UiStageChallenge.ins.IsActive());
        UiAsk.Ins.BtnYes(); Engine.Run(0.5f);

        UiStageChallengeItem perfect = offered.Single(i => i.m_chart.code == 1); // Perfect touches
        Pick(perfect);
        Assert.False(UiStageChallenge.ins.IsActive());
        Assert.True(Shows(UiStageChallengeSimple.ins, " (0/" + perfect.m_chart.value + ")"));
        TouchPerfect(2);
        Assert.True(Shows(UiStageChallengeSimple.ins, "(1/1)"));

        ReachResult();
        Assert.Equal(perfect.m_chart.reward_coin, GamePlayerInfo.localPlayer.gold_stageChallenge);
        Assert.True(Shows(UiResult.Ins, string.Format(Msg.STAGE_CHALLENGE_RESULT_REWARD, perfect.m_chart.reward_coin)));
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void DashBurstsTheDominoesWithEnergyAndSaysWhyNotWithout()
    {
        LoadGame(eModeList.Stage, 1, 1);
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
    public void ToyFiveStartsTheMiniGameItsCoinsAreCollectedAndTheRunResumesToTheResult()
    {
        UnityEngine.Random.InitState(1); // the coins' pattern and the field's turn are drawn (some draws still leave the steering below empty-handed)
        LoadGame(eModeList.Stage, 1, 5);
        Pick(Missions()[0]);
        Assert.True(Engine.RunUntil(() => MiniGame1.ins.isStarted, 20f));
        Assert.Equal(5, ((DominoToy)DominoObject.LastPlayObject).toyId);
        Assert.True(UiMiniGameCoinGet.ins.gameObject.activeSelf);

        for (int frame = 0; frame < 2400 && DominoObject.LastPlayObject != packs[9].dominoObject; frame++) // the run goes on after toy 5
        {
            MiniGame_Player player = MiniGame_Player.ins; // a tap turns the ship up or down: the player steers to the next coin
            Vector3 ship = player != null ? player.transform.localPosition : Vector3.zero;
            MiniGame_Coin next = MiniGame_Coins.ins == null ? null : MiniGame_Coins.ins.GetComponentsInChildren<MiniGame_Coin>()
                .Where(c => c.transform.localPosition.x > ship.x).OrderBy(c => c.transform.localPosition.x).FirstOrDefault();
            if (next != null && player.enabled && Math.Sign(next.transform.localPosition.y - ship.y) == -player.shipTransform.localScale.x)
            { Input.Press(Vector3.zero); Engine.Step(); Input.Release(); }
            Engine.Step();
        }
        Assert.Equal(packs[9].dominoObject, DominoObject.LastPlayObject);
        int coins = MiniGame1.Get_Collected_Gold();
        Assert.True(coins > 0);
        Assert.Equal(coins.ToString(), UiMiniGameCoinGet.ins.m_lbCount.text);
        Assert.False(UiMiniGameCoinGet.ins.gameObject.activeSelf);
        ReachResult();
        Assert.Equal(coins, GamePlayerInfo.localPlayer.gold_miniGame);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void UserMapOneIsPlayedToItsEndAtHardAndTheRequestRowOpensTheCafeInstead()
    {
        Debug.exceptions.Clear();
        Chart_Manager.IntilizeCommon();
        Engine.Load(() =>
        {
            UiUserModeList list = new GameObject("UiUserModeList").AddComponent<UiUserModeList>();
            list.m_animRoot = new GameObject("Anim").AddComponent<PAnimRoot>();
            list.m_animRoot.transform.SetParent(list.transform);
        });
        UiUserModeListItem request = new GameObject("row").AddComponent<UiUserModeListItem>();
        request.SetData(Chart_UserMap.dicData.Values.Single(d => d.domino_id == 0));
        request.BtnClick(); // no game starts (no MainScene here to start one)
        Assert.Equal("executeMenu(587)", GLink.calls.Last());

        LoadGame(eModeList.User, 1, 1);
        Assert.StartsWith("user_1_1", DominoPipeRoot.Ins.name);
        Assert.Equal(Difficulty.Hard, GameManager.GetDifficultyByMode());
        Pick(Missions()[0]);
        ReachResult();
        Assert.Equal(30, GamePlayerInfo.localPlayer.gold_chapter);
        Assert.Empty(Debug.exceptions);
    }
}
