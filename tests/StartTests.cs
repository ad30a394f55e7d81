using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

static class TestRun
{
    // the player's saved data of a test run lives in a folder of its own, and the game's server is on this machine
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Init()
    {
        PlayerPrefs.path = Path.Combine(Directory.CreateTempSubdirectory("domino-tests").FullName, "playerprefs.json");
        AppSetting.server = "http://127.0.0.1:9/";   // never the code's own address, even where a test starts no server
    }
}

// The program as it joins itself: the server stand-in in-process, the game pointed at it, a player's data of its own,
// and the example's Host typing as a player would.
internal sealed class Session : IDisposable
{
    public readonly GameServer server = new GameServer();
    /// <summary>
    /// Kept so Dispose can give back the run-wide settings that TestRun's Init set, for the tests
    /// that follow.
    /// </summary>
    readonly string m_setting = AppSetting.server, m_prefs = PlayerPrefs.path;

    public Session()
    {
        EndRun();   // a new run of the game: no object, tween or player of an earlier one
        // Binding port 0 makes the OS hand out a free loopback port. The probe is stopped only so
        // the server can bind that same port next, and parallel sessions never share one.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server.Start(port);
        AppSetting.server = "http://127.0.0.1:" + port + "/";
        // Each session gets a fresh prefs file, so every test starts as a first install with no
        // nickname or account.
        PlayerPrefs.path = Path.Combine(Directory.CreateTempSubdirectory("domino-start").FullName, "playerprefs.json");
        DailyReward.daily_lastGainRealDate = DailyReward.rank_lastGainRealDate = null;   // read again from this player's data
        Debug.exceptions.Clear();
    }

    static void EndRun() { Engine.Restart(); DG.Tweening.DOTween.KillAll(); LocalPlayer.ins = null; }

    public static bool ModeMenuShown() { return SceneManager.GetActiveScene().name == "Main" && UiGameMode.ins != null && UiGameMode.ins.gameObject.activeSelf; }
    public static bool NickNameAsked() { return UiNickName.ins != null && UiNickName.ins.gameObject.activeSelf; }

    /// <summary>Types the lines (each must reach its handler) and gives what the screen then shows.</summary>
    public static string Type(params string[] _lines)
    {
        // Host.Do gives an empty string only when a handler took the line. Any other reply, such
        // as "no UiGameMode", fails the test at the line that caused it.
        foreach (string l in _lines) Assert.Equal("", Host.Do(l));
        return Host.Screen_();
    }

    /// <summary>The message of the notice popup on screen, or null.</summary>
    public static string Asked() { return UiAsk.Ins != null && UiAsk.Ins.gameObject.activeSelf ? UiAsk.Ins.uiAskMessage.lbMessage.text : null; }

    public static int Gold() { return LocalPlayer.ins.wallet.gold; }

    public static bool Shown(MonoBehaviour _view) { return _view != null && _view.gameObject.activeInHierarchy; }

    /// <summary>Starts the game and taps through the title; tells whether the nickname was asked.</summary>
    public bool ToTitleEnd()
    {
        Host.Start();
        // The title needs these seconds before its close button takes a tap.
        Host.Do("wait 8");
        Host.Do("tap UiTapToStart.BtnClose");
        Assert.True(Engine.RunUntil(() => ModeMenuShown() || NickNameAsked(), 10f));
        // This is false when the prefs already hold a player, as on a second start within the same
        // session.
        return NickNameAsked();
    }

    /// <summary>Starts the game up to the lobby's mode menu, naming a new player.</summary>
    public void ToLobby(string _nick = "domi")
    {
        if (ToTitleEnd())
        {
            Host.Do("input " + _nick);
            Host.Do("tap UiNickName.BtnMakeNickName");
        }
        Assert.True(Engine.RunUntil(ModeMenuShown, 10f));
    }

    /// <summary>What the server gives without a tap (the cheat's gold and gems, a result, a purchase).</summary>
    public static void Net(Action<NetManager, Action<PResult>> _send)
    {
        PResult r = null;
        _send(NetManager.Get(), _r => r = _r);
        // The && keeps r.isSuccess from being read while r is still null after a timeout.
        Assert.True(Engine.RunUntil(() => r != null, 5f) && r.isSuccess);
    }

    /// <summary>From the lobby into the Game scene with the player's choice as UiGameStage.Selected and MainScene.Co_StartGame
    /// leave it.</summary>
    public static void ToGame(int _chapter, int _stage, int _tutorialStep = 4, Difficulty _difficulty = Difficulty.Easy)
    {
        // These are written to the player's data before the scene starts, so the game reads the
        // chosen step and difficulty when it loads.
        LocalPlayer.ins.localDisk.SetTutorialStep(_tutorialStep, LocalPlayer.ins.userCode);
        LocalPlayer.ins.localDisk.SetDifficulty(_difficulty);
        LocalPlayer.ins.SetStage(_chapter, _stage);
        GameManager.SetGameMode(eModeList.Stage);
        Host.Start("Game");
    }

    public void Dispose()
    {
        EndRun();   // the run ends with its server: nothing of it goes on in a later test's frames
        // Restored only after EndRun, so nothing left of the run can still read this session's
        // server or prefs.
        AppSetting.server = m_setting;
        PlayerPrefs.path = m_prefs;
        server.Stop();
    }
}

public class StartTests
{
    [Fact]
    public void FirstStartAsksTheNickNameAndReachesTheModeMenuTheSecondLogsTheSameAccountInWithoutIt()
    {
        using (Session s = new Session())
        {
            s.ToLobby("domi");
            Assert.StartsWith("? tap (", Host.Do("tap"));   // a line short of its target is refused, as an unknown one is
            Assert.Equal("no UiGameMode", Host.Do("tap UiGameMode"));
            string userCode = LocalPlayer.ins.userCode;
            // This uses the same prefs file as the first start, so the account is found and no
            // nickname is asked.
            Assert.False(s.ToTitleEnd());
            Assert.True(Engine.RunUntil(Session.ModeMenuShown, 10f));
            Assert.Equal(("domi", userCode), (LocalPlayer.ins.nickName, LocalPlayer.ins.userCode));
            Assert.Empty(Debug.exceptions);
        }
    }

    [Fact]
    public void AfterTheAccountSignsInOnAnotherPhoneThisPhonesNextRequestIsTurnedAway()
    {
        using (Session s = new Session())
        {
            s.ToLobby();
            Session.Type("wait 1");   // the daily reward opens
            RData_Login mine = NetManager.last_rdata_login;
            SData_Login other = new SData_Login();   // the same account signs in on another phone: a new login key
            other.SetInfo(LocalPlayer.ins.userCode, SnsType.GOOGLE, PGoogleSigIn.ins.snsKey);
            Session.Net((n, r) => n.Login_Send(other, r));
            NetManager.last_rdata_login = mine;   // this phone holds the old one
            // Any request from this phone would do. The reward's gain sends one with the stale
            // key.
            Session.Type("tap UiDailyRewardDay#1.BtnGain");
            Assert.Equal(Msg.NET_ERR_ANOTHER_DEVICE_LOGIN, Session.Asked());
        }
    }

    [Fact]
    public void TheLanguagePackShowsItsConnectionErrorWhileTheServerIsDownAndOkRetriesItOnceItIsUp()
    {
        using (Session s = new Session())
        {
            ResourceManager.UnLoadBundle(BundleType.TutorialImage);   // a new run of the program holds no pack
            s.server.Stop();
            Host.Start();
            Host.Do("wait 8");
            Host.Do("tap UiTapToStart.BtnClose");
            // This is the popup from the language pack's download, failing while nothing listens
            // on the port.
            Assert.Equal("Cannot connect to destination host", Session.Asked());
            Assert.False(ResourceManager.HasSameBundle(BundleType.TutorialImage, LocalLanguage.GetSuffix_Language()));
            // The port comes back from AppSetting.server, because the game still points at that
            // address.
            s.server.Start(new Uri(AppSetting.server).Port);
            Host.Do("tap UiAsk.BtnYes");
            Assert.True(Engine.RunUntil(Session.NickNameAsked, 10f));
            Assert.True(ResourceManager.HasSameBundle(BundleType.TutorialImage, LocalLanguage.GetSuffix_Language()));
        }
    }
}
