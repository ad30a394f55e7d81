using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The program as it joins itself: the server stand-in in-process, the game pointed at it, a player's data of its own,
// and the example's Host typing as a player would.
internal sealed class Session : IDisposable
{
    public readonly GameServer server = new GameServer();
    readonly string m_setting = AppSetting.server, m_prefs = PlayerPrefs.path;

    public Session()
    {
        Engine.Restart();   // a new run of the game: no object, tween or player of an earlier one
        DG.Tweening.DOTween.KillAll();
        LocalPlayer.ins = null;
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server.Start(port);
        AppSetting.server = "http://127.0.0.1:" + port + "/";
        PlayerPrefs.path = Path.Combine(Directory.CreateTempSubdirectory("domino-start").FullName, "playerprefs.json");
        DailyReward.daily_lastGainRealDate = DailyReward.rank_lastGainRealDate = null;   // read again from this player's data
        Debug.exceptions.Clear();
    }

    public static bool ModeMenuShown() { return SceneManager.GetActiveScene().name == "Main" && UiGameMode.ins != null && UiGameMode.ins.gameObject.activeSelf; }
    public static bool NickNameAsked() { return UiNickName.ins != null && UiNickName.ins.gameObject.activeSelf; }

    /// <summary>Starts the game and taps through the title; tells whether the nickname was asked.</summary>
    public bool ToTitleEnd()
    {
        Host.Start();
        Host.Do("wait 8");
        Host.Do("tap UiTapToStart.BtnClose");
        Assert.True(Engine.RunUntil(() => ModeMenuShown() || NickNameAsked(), 10f));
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

    public void Dispose()
    {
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
            string userCode = LocalPlayer.ins.userCode;
            Assert.False(s.ToTitleEnd());
            Assert.True(Engine.RunUntil(Session.ModeMenuShown, 10f));
            Assert.Equal(("domi", userCode), (LocalPlayer.ins.nickName, LocalPlayer.ins.userCode));
            Assert.Empty(Debug.exceptions);
        }
    }
}
