using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The start-up through the example's Host, typed as a player would, against the server stand-in in-process.
public class StartTests
{
    static bool ModeMenuShown() { return SceneManager.GetActiveScene().name == "Main" && UiGameMode.ins != null && UiGameMode.ins.gameObject.activeSelf; }
    static bool NickNameAsked() { return UiNickName.ins != null && UiNickName.ins.gameObject.activeSelf; }

    [Fact]
    public void FirstStartAsksTheNickNameAndReachesTheModeMenuTheSecondLogsTheSameAccountInWithoutIt()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        GameServer server = new GameServer();
        server.Start(port);
        string setting = AppSetting.server, prefs = PlayerPrefs.path;
        AppSetting.server = "http://127.0.0.1:" + port + "/";
        PlayerPrefs.path = Path.Combine(Directory.CreateTempSubdirectory("domino-start").FullName, "playerprefs.json");
        Debug.exceptions.Clear();
        try
        {
            Host.Start();
            Host.Do("wait 8");
            Host.Do("tap UiTapToStart.BtnClose");
            Assert.True(Engine.RunUntil(NickNameAsked, 10f));
            Host.Do("input domi");
            Host.Do("tap UiNickName.BtnMakeNickName");
            Assert.True(Engine.RunUntil(ModeMenuShown, 10f));
            string userCode = LocalPlayer.ins.userCode;

            Host.Start();
            Host.Do("wait 8");
            Host.Do("tap UiTapToStart.BtnClose");
            Assert.True(Engine.RunUntil(() => ModeMenuShown() || NickNameAsked(), 10f));
            Assert.False(NickNameAsked());
            Assert.Equal(("domi", userCode), (LocalPlayer.ins.nickName, LocalPlayer.ins.userCode));
            Assert.Empty(Debug.exceptions);
        }
        finally
        {
            AppSetting.server = setting;
            PlayerPrefs.path = prefs;
            server.Stop();
        }
    }
}
