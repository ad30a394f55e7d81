using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The Game scene through the example's Host (its roots, typed taps and touches), entered as the lobby does after a
// login against the server stand-in in-process.
public class GameTests : IDisposable
{
    readonly GameServer m_server = new GameServer();
    readonly string m_setting = AppSetting.server, m_prefs = PlayerPrefs.path;

    public GameTests()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        m_server.Start(port);
        AppSetting.server = "http://127.0.0.1:" + port + "/";
        PlayerPrefs.path = Path.Combine(Directory.CreateTempSubdirectory("domino-game").FullName, "playerprefs.json");
        Debug.exceptions.Clear();
        Chart_Manager.IntilizeCommon();
        BackupLoginInfo.Clear();
        LocalPlayer.ins = new LocalPlayer();
        Net((n, r) => { var s = new SData_Login(); s.SetInfo("-1", SnsType.GOOGLE, "game-" + port); n.Login_Send(s, r); });
        Net((n, r) => n.ChapterInfo("1", r));
        Net((n, r) => n.ChapterInfo("2", r));
        Net((n, r) => n.GetCharacterList_Send(r));
        Net((n, r) => n.ItemList_Send(r));
    }

    public void Dispose()
    {
        m_server.Stop();
        AppSetting.server = m_setting;
        PlayerPrefs.path = m_prefs;
    }

    static void Net(Action<NetManager, Action<PResult>> _send)
    {
        PResult result = null;
        _send(NetManager.Get(), _r => result = _r);
        Assert.True(Engine.RunUntil(() => result != null, 5f) && result.isSuccess);
    }

    /// <summary>What UiGameStage.Selected and MainScene.Co_StartGame do before the Game scene loads.</summary>
    static void Enter(int _chapter, int _stage, int _tutorialStep, Difficulty _difficulty = Difficulty.Easy)
    {
        LocalLanguage.currentLanguage = SystemLanguage.English;
        LocalPlayer.ins.localDisk.SetTutorialStep(_tutorialStep, LocalPlayer.ins.userCode);
        LocalPlayer.ins.localDisk.SetDifficulty(_difficulty);
        LocalPlayer.ins.SetSelectedCharacter(1);
        LocalPlayer.ins.localDisk.SetSelectedStage(_chapter, _stage);
        LocalPlayer.ins.localDisk.SetSelectedChapter(_chapter);
        LocalPlayer.ins.SetStage(_chapter, _stage);
        if (GamePlayerInfo.localPlayer == null) GamePlayerInfo.MakeLocalPlayer();
        GamePlayerInfo.localPlayer.playCharacterId = LocalPlayer.ins.selectedCharacter;
        GameManager.SetGameMode(eModeList.Stage);
        Host.Start("Game");
    }

    static PlayManager Pm { get { return PlayManager.GetInstance(PlayerType.Local); } }
    static GamePlayerInfo Player { get { return GamePlayerInfo.localPlayer; } }
    static DominoPack Pack(int _n) { return Pm.pipeRoot.allDominoPipe[0].DominoPackAll[_n]; }

    /// <summary>Runs until the pack's domino is falling and this close to the next one.</summary>
    static void UntilFalling(int _pack, float _remainBelow)
    {
        Assert.True(Engine.RunUntil(() => DominoObject.LastPlayObject == Pack(_pack).dominoObject && Pack(_pack).dominoObject.RemainDistToNextObject < _remainBelow, 20f));
    }

    /// <summary>Enters a stage after the tutorial and picks the first of the three challenges offered.</summary>
    static void Play(int _chapter, int _stage, Difficulty _difficulty = Difficulty.Easy)
    {
        Enter(_chapter, _stage, 4, _difficulty);
        Assert.True(Engine.RunUntil(() => UiStageChallenge.ins != null && UiStageChallenge.ins.IsActive(), 5f));
        Host.Do("tap UiStageChallengeItem.Btn_Select");
        Assert.False(UiStageChallenge.ins.IsActive());
    }

    [Fact]
    public void J7_TouchesAreJudgedByTimingAndTheHudFollowsComboLifeAndGoal()
    {
        Play(1, 2);
        Assert.True(UiLife.Ins.gameObject.activeSelf && UiGoal.Ins.gameObject.activeSelf);
        UntilFalling(2, 0.25f); // the first touch stick went by untouched; the next is about to be hit
        Assert.Equal((1, 0), (Player.judgeData.miss, Player.judgeData.combo));
        Assert.False(UiCombo.Ins.gameObject.activeSelf);
        float life = Player.lifePersent, goal = UiGoal.Ins.mUiGaolProgressBar.fillAmount;
        Assert.True(life < 0.95f && UiLife.Ins.m_gauge.fillAmount == life);

        Host.Do("touch");
        Assert.Equal((1, 1), (Player.judgeData.perfect, Player.judgeData.combo));
        Assert.True(UiCombo.Ins.gameObject.activeSelf);
        Assert.Equal("1", UiCombo.Ins.mLbCombo.text);
        Assert.True(Player.lifePersent > life && UiLife.Ins.m_gauge.fillAmount == Player.lifePersent);

        life = Player.lifePersent;
        UntilFalling(4, 0.9f);
        Assert.True(UiGoal.Ins.mUiGaolProgressBar.fillAmount > goal);
        Host.Do("touch"); // no touch stick in reach (a toy comes next): a miss
        Assert.Equal((1, 2, 0, 1), (Player.judgeData.perfect, Player.judgeData.miss, Player.judgeData.combo, Player.judgeData.maxCombo));
        Assert.False(UiCombo.Ins.gameObject.activeSelf);
        Assert.True(UiLife.Ins.m_gauge.fillAmount < life);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void Scratch()
    {
        LocalLanguage.currentLanguage = SystemLanguage.English;
        Enter(1, 5, 4);
        Assert.True(Engine.RunUntil(() => UiStageChallenge.ins != null && UiStageChallenge.ins.IsActive(), 5f));
        Host.Do("wait 1");
        Console.WriteLine(Host.Do("tap UiStageChallengeItem.Btn_Select"));
        var pm = PlayManager.GetInstance(PlayerType.Local);
        pm.onJudged += (t, st) => Console.WriteLine("judged " + t + " life " + GamePlayerInfo.localPlayer.lifePersent + " combo " + UiCombo.Ins.mLbCombo.text + " goal " + UiGoal.Ins.mUiGaolProgressBar.fillAmount + " t=" + Time.time);
        for (int i = 0; i < 30; i++) { Host.Do("wait 1"); Console.WriteLine("t=" + Time.time + " life " + GamePlayerInfo.localPlayer.lifePersent + " last " + GamePlayerInfo.localPlayer.lastPlayObject); }
        Console.WriteLine(Host.Screen_());
        foreach (var e in Debug.exceptions) Console.WriteLine(e);
        Assert.Empty(Debug.exceptions);
    }
}
