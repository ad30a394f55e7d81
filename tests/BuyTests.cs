using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

// The purchase and quit flows through the project's dialogs (Resources/Ui/UiAsk, UiExit, ...) on the frame loop:
// what the player taps and what the dialog then says.
public class BuyTests
{
    // The Main scene's part (MainScene.Co_Initlize): a fresh UI root and the popups on it.
    static void ReadyUi()
    {
        Debug.exceptions.Clear();
        LocalLanguage.currentLanguage = SystemLanguage.English;
        Chart_Manager.IntilizeCommon();
        Chart_Lng.Ready();
        if (PUiRoot.Ins != null) UnityEngine.Object.DestroyImmediate(PUiRoot.Ins.gameObject);
        if (PBackKey.Ins != null) PBackKey.Ins.Clear();
        Engine.Load(() => new GameObject("UiRoot").AddComponent<PUiRoot>());
        LocalPlayer.Ready(); BuyManager.Ready(); PSoundManager.Ready(); PUi.Ready(); PBackKey.Ready();
        PUiSuperBlind.Ready(); UiNetConnecting.Ready(); UiExit.Ready(); UiAsk.Ready(); UiGetItem.Ready(); UiBackBlind.Ready();
    }

    static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    [Fact]
    public void BackKeyExitDialogQuitsOnExitAndStaysOnClose()
    {
        ReadyUi();
        Application.quitRequested = false;
        var scene = new GameObject("Main");
        scene.SetActive(false);
        MethodInfo onTryExit = typeof(MainScene).GetMethod("OnTryExit", BindingFlags.Instance | BindingFlags.NonPublic);
        PBackKey.Ins.SetOnQuit((Action)onTryExit.CreateDelegate(typeof(Action), scene.AddComponent<MainScene>()));

        Input.Key(KeyCode.Escape);
        Engine.Run(0.2f);
        Assert.True(UiExit.Ins.gameObject.activeSelf);
        Assert.Equal(("Quit the game?", "Exit", "Close"), (UiExit.Ins.m_lng_title.text, UiExit.Ins.m_lng_exit.text, UiExit.Ins.m_lng_close.text));
        UiExit.Ins.BtnCancel();
        Engine.Run(0.2f);
        Assert.False(UiExit.Ins.gameObject.activeSelf || Application.quitRequested);

        Input.Key(KeyCode.Escape);
        Engine.Run(0.2f);
        UiExit.Ins.BtnExit();
        Engine.Run(0.2f);
        Assert.True(Application.quitRequested);
        Application.quitRequested = false;
        UnityEngine.Object.DestroyImmediate(scene);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void CashGemsAreAnsweredUnpaidWithTheFailureMessageWhileAdGemsAreGranted()
    {
        ReadyUi();
        string setting = AppSetting.server;
        var server = new GameServer();
        int port = FreePort();
        server.Start(port);
        AppSetting.server = "http://127.0.0.1:" + port + "/";
        try
        {
            PResult login = null;
            NetManager.Get().Login_Send(new SData_Login { sns_key = "buy-test", app_version = "1.1.5" }, _r => login = _r);
            Assert.True(Engine.RunUntil(() => login != null, 5f) && login.isSuccess);
            Purchaser.Ready();
            Purchaser.ins.Initlize(_r => { });
            int jem = (int)LocalPlayer.ins.wallet.jem;

            var item = new GameObject("jem_1100").AddComponent<UiShop_Jem_Item>();
            item.SetInfo(Chart_Shop_Jem.dicData[2]);
            item.BtnClick();
            Assert.True(Engine.RunUntil(() => UiAsk.Ins.gameObject.activeSelf, 5f));
            Engine.Run(0.2f);
            Assert.Equal(("Notice", "Purchase failed"), (UiAsk.Ins.uiAskMessage.lbTitle.text, UiAsk.Ins.uiAskMessage.lbMessage.text));
            Assert.Equal(jem, (int)LocalPlayer.ins.wallet.jem);
            Assert.False(UiGetItem.ins.gameObject.activeSelf);

            UiAsk.Ins.BtnYes();
            item.SetInfo(Chart_Shop_Jem.dicData[1]);
            item.BtnClick();
            Assert.True(Engine.RunUntil(() => UiGetItem.ins.gameObject.activeSelf, 5f));
            Engine.Run(0.2f);
            Assert.Equal(jem + GameServer.ADS_REWARD, (int)LocalPlayer.ins.wallet.jem);
            Assert.Equal(GameDesc.ItemGet_Ads(GetItemData.Get(eItemCategory.Gem, 0, GameServer.ADS_REWARD)), UiGetItem.ins.lbText.text);
            UnityEngine.Object.DestroyImmediate(item.gameObject);
            Assert.Empty(Debug.exceptions);
        }
        finally { server.Stop(); AppSetting.server = setting; }
    }
}
