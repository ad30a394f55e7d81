using System;
using UnityEngine;
using Xunit;

// The game's own NetManager (its *_Send methods, parsers and callbacks, on the frame loop) against the game server
// stand-in started in-process, AppSetting pointing at it on 127.0.0.1: what the parsers put into LocalPlayer must
// agree with the server's state (read back by a new login).
public class ServerTests : IDisposable
{
    readonly Session m_session = new Session();

    public ServerTests()
    {
        Chart_Manager.IntilizeCommon();
        BackupLoginInfo.Clear();
        LocalPlayer.ins = new LocalPlayer();
        NetManager.isBanAnotherDeviceOn = false;
    }

    public void Dispose() { m_session.Dispose(); }

    static PResult Net(Action<NetManager, Action<PResult>> _send)
    {
        PResult result = null;
        _send(NetManager.Get(), _r => result = _r);
        Assert.True(Engine.RunUntil(() => result != null, 5f), "no answer reached the callback");
        Assert.Empty(Debug.exceptions);
        return result;
    }

    /// <summary>The login of TitleScene.In_GoogleSigIn_02 / In_ServerLogin_01: the saved user code for the same Google key, else "-1".</summary>
    static PResult Login(string _googleKey)
    {
        var data = new SData_Login();
        data.SetInfo(BackupLoginInfo.IsSameInfo(SnsType.GOOGLE, _googleKey) ? BackupLoginInfo.userCode : "-1", SnsType.GOOGLE, _googleKey);
        PResult result = Net((n, r) => n.Login_Send(data, r));
        if (result.isSuccess)
        {
            BackupLoginInfo.userCode = NetManager.last_rdata_login.user_code;
            BackupLoginInfo.snsKind = data.sns_kind;
            BackupLoginInfo.snsKey = data.sns_key;
        }
        return result;
    }

    static (bool, int, string) Answer(PResult _r) { return (_r.isSuccess, _r.code, _r.message); }

    static (int, int) Wallet() { return (LocalPlayer.ins.wallet.gold, LocalPlayer.ins.wallet.jem); }

    /// <summary>Logs in again as a new start of the game does (a fresh LocalPlayer): the wallet as the server keeps it.</summary>
    static (int, int) WalletOnTheServer(string _googleKey)
    {
        LocalPlayer.ins = new LocalPlayer();
        Assert.Equal(2, Login(_googleKey).code);
        return Wallet();
    }

    [Fact]
    public void LoginSetsTheNicknameRefusesATakenOneAndAnOldKeyIsAnotherDevice()
    {
        PResult first = Login("google-a");
        Assert.Equal((true, 1), (first.isSuccess, first.code));
        Assert.Equal(("", NetManager.last_rdata_login.user_code, (0, 0)), (LocalPlayer.ins.nickName, LocalPlayer.ins.userCode, Wallet()));
        Assert.True(Net((n, r) => n.SetNickName_Send(new SData_SetNickName { nick_name = "domi" }, r)).isSuccess);
        RData_Login before = NetManager.last_rdata_login;

        Assert.Equal((2, "domi"), (Login("google-a").code, LocalPlayer.ins.nickName));
        Assert.Equal(before.user_code, LocalPlayer.ins.userCode);
        Assert.Equal(1, Login("google-b").code);
        Assert.Equal((false, 2, Msg.NET_ERR_NICKNAME_ALRAEDY), Answer(Net((n, r) => n.SetNickName_Send(new SData_SetNickName { nick_name = "domi" }, r))));

        NetManager.last_rdata_login = before;   // this device kept the key that google-a's later login replaced
        Assert.Equal((false, 9, Msg.NET_ERR_ANOTHER_DEVICE_LOGIN), Answer(Net((n, r) => n.ItemList_Send(r))));
        Assert.True(NetManager.isBanAnotherDeviceOn);
    }

    [Fact]
    public void ChaptersOfBothModesAndTheCharactersFillTheInventories()
    {
        Login("google-a");
        Assert.True(Net((n, r) => n.ChapterInfo("1", r)).isSuccess);
        Assert.True(LocalPlayer.ins.inven_chapter_stage.IsUnLock(1, 5) && !LocalPlayer.ins.inven_chapter_stage.IsUnLock(1, 6));
        Assert.True(Net((n, r) => n.ChapterInfo("2", r)).isSuccess);
        Assert.All(Chart_UserMap.dicData.Values, m => Assert.True(LocalPlayer.ins.inven_chapter_user.IsUnLock(m.chapter, m.stage)));
        Assert.True(Net((n, r) => n.GetCharacterList_Send(r)).isSuccess);
        Assert.True(LocalPlayer.ins.inven_char.HasItem(Chart_Character.START_ID) && !LocalPlayer.ins.inven_char.HasItem(2));
        Assert.True(Net((n, r) => n.ItemList_Send(r)).isSuccess);
    }

    [Fact]
    public void GachaIsRefusedWithoutGoldThenTheCheatsTotalsPayForPrizes()
    {
        Login("google-a");
        Assert.Equal((false, 2, Msg.NET_ERR_COIN_LACK), Answer(Net((n, r) => n.Gacha_Send(r))));
        Net((n, r) => n.Send_Cheat(r));
        Assert.True(Net((n, r) => n.Send_Cheat(r)).isSuccess);
        Assert.Equal((2 * GameServer.CHEAT_GOLD, 2 * GameServer.CHEAT_GEM), Wallet());

        var prizes = new ServerCharts(null).gacha;
        m_session.server.random = new Always(prizes.FindIndex(g => g["item_category"] == "Gold"));
        Assert.True(Net((n, r) => n.Gacha_Send(r)).isSuccess);
        Assert.Equal(2 * GameServer.CHEAT_GOLD - 1000 + Chart_Gacha.dicData[NetManager.last_rdata_gacha.itemCodeInt].item_value, Wallet().Item1);
        m_session.server.random = new Always(prizes.FindIndex(g => g["item_category"] == "RpgCharacter"));
        Assert.True(Net((n, r) => n.Gacha_Send(r)).isSuccess);
        int prize = NetManager.last_rdata_gacha.itemCodeInt;
        Assert.True(LocalPlayer.ins.inven_item2.HasItem(prize));
        Assert.Equal((false, 3, Msg.GACHA_ALREADY_HAS_ITEM), Answer(Net((n, r) => n.Gacha_Send(r))));

        Assert.Equal(Wallet(), WalletOnTheServer("google-a"));
        Assert.True(Net((n, r) => n.ItemList_Send(r)).isSuccess && LocalPlayer.ins.inven_item2.HasItem(prize));
    }

    /// <summary>GameManager.In_SendGameResult: the gold is added to the wallet first, then cmd201 carries it.</summary>
    static void Play(int _stage, int _score, int _gold)
    {
        var data = new SData_GameResult { chapter = "1", stage = _stage.ToString(), gem = "0", gold = _gold.ToString(), score = _score.ToString(), type = "1", char_code = "1" };
        LocalPlayer.ins.wallet.PlusGold(_gold);
        Assert.True(Net((n, r) => n.GameResult_Send(data, true, r)).isSuccess);
    }

    [Fact]
    public void GameResultsKeepTheGoldAndTheBestScoreAndTheRankingListsIt()
    {
        Login("google-b");
        Play(1, 300, 100);
        Login("google-a");
        Play(2, 700, 1500);
        Play(2, 400, 100);
        Assert.Equal((1600, 0), WalletOnTheServer("google-a"));
        Assert.True(Net((n, r) => n.ChapterInfo("1", r)).isSuccess);
        Assert.Equal(700, LocalPlayer.ins.inven_chapter_stage.GetScore(1, 2));

        Assert.True(Net((n, r) => n.RankList_Send(NetManager.RANK_MODE_STAGE, r)).isSuccess);
        var ranks = NetManager.last_rdata_rankList.rank_list;
        Assert.Equal(("1", "700", "2", "300"), (ranks[0].rank, ranks[0].score, ranks[1].rank, ranks[1].score));
        Assert.Equal(("1", LocalPlayer.ins.userCode), (ranks[ranks.Count - 1].rank, ranks[ranks.Count - 1].user_code));
    }

    [Fact]
    public void PurchasesAndRewardsAreRefusedAsTheParsersReadAndPaidOnesAgree()
    {
        MPay.Ready();
        Login("google-a");
        Assert.Equal((false, 2, Msg.NET_ERR_COIN_LACK), Answer(Net((n, r) => n.BuyChapter_Send(1, 6, r))));
        Assert.Equal((false, 3, Msg.ERR_SHOP_ALREADY_CHARACTER), Answer(Net((n, r) => n.BuyCharacter_Send(1, r))));
        Assert.Equal((false, 2, Msg.NET_ERR_JEM_LACK), Answer(Net((n, r) => n.BuyCharacter_Send(2, r))));
        Assert.Equal((false, 2, Msg.ERR_MPAY_NEED_ACOUNT), Answer(Net((n, r) => n.MpayLogin_Send(r))));
        Assert.Equal((false, 2, Msg.NET_ERR_MPAY_LACK), Answer(Net((n, r) => n.BuyCharacter_Send(11, r))));

        Net((n, r) => n.Send_Cheat(r));
        Assert.True(Net((n, r) => n.BuyChapter_Send(1, 6, r)).isSuccess && Net((n, r) => n.BuyCharacter_Send(2, r)).isSuccess);
        Assert.True(LocalPlayer.ins.inven_chapter_stage.IsUnLock(1, 6) && LocalPlayer.ins.inven_char.HasItem(2));
        Assert.True(Net((n, r) => n.DailyReward_Gain_Send(r)).isSuccess);
        Assert.Equal((false, 2, Msg.ERR_RANK_ALREADY_REWARD_GAIN), Answer(Net((n, r) => n.DailyReward_Gain_Send(r))));
        Assert.Equal((false, 3, Msg.ERR_RANK_CALCULATING), Answer(Net((n, r) => n.Rank_Reward_Gain_Send(NetManager.RANK_MODE_STAGE, r))));
        Assert.Equal(Wallet(), WalletOnTheServer("google-a"));
    }

    class Always : System.Random
    {
        readonly int m_index;
        public Always(int _index) { m_index = _index; }
        public override int Next(int _max) { return m_index; }
    }
}
