using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The purchase flow through the project's dialogs (Resources/Ui/UiAsk, ...) on the frame loop:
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

    [Fact]
    public void StageTheWalletCannotPayIsRefusedAfterYesWithTheGoldMessageAndNothingSent()
    {
        ReadyUi();
        string setting = AppSetting.server;
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        AppSetting.server = "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/";
        try
        {
            LocalPlayer.ins.inven_chapter_stage.Parse(new List<RData_ListUserChapter>());
            LocalPlayer.ins.wallet.SetGold(GameCost.STAGE_OPEN_COST - 1);
            PResult result = null;
            BuyManager.ins.BuyStage(1, 6, _r => result = _r);
            Engine.Run(0.2f);
            Assert.Equal(("Buy stage", "Unlock stage 1-6 with gold?"), (UiAsk.Ins.uiAskBuyStage.lbTitle.text, UiAsk.Ins.uiAskBuyStage.lbDesc.text));

            UiAsk.Ins.BtnYes();
            Assert.True(Engine.RunUntil(() => result != null, 2f));
            Engine.Run(0.2f);
            Assert.False(result.isSuccess);
            Assert.True(UiAsk.Ins.gameObject.activeSelf && UiAsk.Ins.uiAskMessage.lbMessage.gameObject.activeSelf);
            Assert.False(UiAsk.Ins.uiAskBuyStage.lbDesc.gameObject.activeSelf);
            Assert.Equal(("Notice", "Not enough gold"), (UiAsk.Ins.uiAskMessage.lbTitle.text, UiAsk.Ins.uiAskMessage.lbMessage.text));
            Assert.False(server.Pending(), "nothing is sent to the server");
            Assert.Empty(Debug.exceptions);
        }
        finally { server.Stop(); AppSetting.server = setting; }
    }
}
