/*
 * Drives lobby flows from the start as typed Host lines. Each test opens its own Session in a
 * using block and takes it to the lobby. Where a test needs gold, characters or a score, it sends
 * server calls with Session.Net, then taps through with Type. Asked reads the shown message, with
 * null when nothing is asked, and Gold reads the balance. Every test asserts at its end that
 * Debug.exceptions is empty.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

// The lobby's jobs from the start as typed (Host lines), through the project's own menus, against the server stand-in.
public class LobbyTests
{
    /// <summary>
    /// After a first account named domi, a second sign-in must choose a name. Too long, empty,
    /// special and taken names each show their message and leave the name screen up, then domi2 is
    /// set.
    /// </summary>
    [Fact]
    public void NickNameRefusesTooLongEmptySpecialAndTakenNamesWithTheirMessagesThenSetsOne()
    {
        using (Session s = new Session())
        {
            s.ToLobby("domi");
            Environment.SetEnvironmentVariable("DOMINO_SNS_KEY", "second-player");   // another Google account on this phone
            PGoogleSigIn.ins.Disconnect();
            try
            {
                // True for this restart, where the other tests' restarts of an already named
                // account return false.
                Assert.True(s.ToTitleEnd());
                // domi is refused as taken because the first account holds it.
                foreach ((string name, string message) in new[] { ("domidomidom", Msg.Server_TooLongNickName), ("", Msg.Server_NullName),
                    ("do/mi", Msg.Server_NotUseSpecialText), ("domi", Msg.NET_ERR_NICKNAME_ALRAEDY) })
                {
                    Type("input " + name, "tap UiNickName.BtnMakeNickName", "wait 1");
                    Assert.Equal(message, Asked());
                    Type("tap UiAsk.BtnYes");
                    // After each Yes the name screen is still asked for and no message remains.
                    Assert.True(Session.NickNameAsked() && Asked() == null);
                }
                Type("input domi2", "tap UiNickName.BtnMakeNickName");
                Assert.True(Engine.RunUntil(Session.ModeMenuShown, 10f));
                Assert.Equal("domi2", LocalPlayer.ins.nickName);
            }
            finally { Environment.SetEnvironmentVariable("DOMINO_SNS_KEY", null); PGoogleSigIn.ins.Disconnect(); }
            Assert.Empty(Debug.exceptions);
        }
    }

    /// <summary>
    /// Options open from the bottom menu, and back returns to the mode menu. Of four modes only the
    /// first two take taps, while the others show the update text. A mode opens only on a second
    /// tap of the same item.
    /// </summary>
    [Fact]
    public void BottomMenuAndBackMoveBetweenMenusAndModesOpenOnTheSecondTapWhileExtraModesWaitForAnUpdate()
    {
        using (Session s = new Session())
        {
            s.ToLobby();
            Type("tap UiBottomMenuItem#3.OnClick", "wait 1");
            Assert.True(UiOption.ins.gameObject.activeSelf && !UiGameMode.ins.gameObject.activeSelf);
            Assert.Equal(Msg.Category_MainSceneOption, UiCategoryGuide.ins.lbTitle.text);
            UiCategoryGuide.ins.BtnBack();   // the tap, watched between the menus: the guide hides until the next brings it in
            // The 0.5f limit: the guide must hide before the wait brings it back in.
            Assert.True(Engine.RunUntil(() => !UiCategoryGuide.ins.gameObject.activeSelf, 0.5f));
            Type("wait 1");
            Assert.True(Session.ModeMenuShown() && !UiOption.ins.gameObject.activeSelf && UiCategoryGuide.ins.gameObject.activeSelf);

            UiGameModeItem[] modes = UiGameMode.ins.GetComponentsInChildren<UiGameModeItem>();
            // Collider states show which modes accept taps.
            Assert.Equal(new[] { true, true, false, false }, modes.Select(m => m.GetComponent<Collider2D>().enabled));
            Assert.Equal(Msg.PREPARE_UPDATE, modes[2].m_lng_normal_update.text);
            Type("tap UiGameModeItem#1.Btn_Click");
            // The first tap only marks the item active; the mode menu stays.
            Assert.True(Session.ModeMenuShown() && modes[1].m_activeRoot.activeSelf && !modes[0].m_activeRoot.activeSelf);
            Type("tap UiGameModeItem#1.Btn_Click", "wait 1");
            Assert.True(UiUserModeList.ins.gameObject.activeSelf && !UiGameMode.ins.gameObject.activeSelf);
            // Back from the user mode list, then two taps on mode 0 open the stage pack menu.
            Type("tap UiCategoryGuide.BtnBack", "wait 1", "tap UiGameModeItem#0.Btn_Click", "tap UiGameModeItem#0.Btn_Click", "wait 1");
            Assert.True(UiGameStagePack.ins.gameObject.activeSelf && !UiUserModeList.ins.gameObject.activeSelf);
            Assert.Empty(Debug.exceptions);
        }
    }

    /// <summary>
    /// Stage 1-2 is refused until the tutorial step is stored. The chapter arrows move between
    /// chapters, and difficulty item #2 picks Hard. The character arrows pass over character 2,
    /// which is not owned.
    /// </summary>
    [Fact]
    public void StageMenuPicksChapterStageDifficultyAndOnlyOwnedCharactersAndRefusesTutorialLockedStages()
    {
        using (Session s = new Session())
        {
            s.ToLobby();
            Session.Net((n, r) => n.Send_Cheat(r));
            Session.Net((n, r) => n.Send_Cheat(r));
            Session.Net((n, r) => n.BuyCharacter_Send(3, r));   // owns 1 and 3, not 2
            Type("tap UiGameModeItem#0.Btn_Click", "wait 1", "tap UiGameStageItem#1.OnClick");
            // Item #1 is stage 1-2, and the message names the tutorial of 1-1 it needs.
            Assert.Equal(string.Format(Msg.TUTO_FIRST_COMPLETE_TUTORIAL_FOR_STAGE, 1, 1), Asked());
            Type("tap UiAsk.BtnYes");
            LocalPlayer.ins.localDisk.SetTutorialStep(1, LocalPlayer.ins.userCode);   // the tutorial of 1-1 played
            Type("tap UiGameStageItem#1.OnClick");
            Assert.Equal(("STAGE MODE 1-2", 2, null), (UiStageInfo.ins.lbStage.text, LocalPlayer.ins.localDisk.GetSelectedStage(1), Asked()));

            // Two right taps from chapter 1 reach chapter 3, and one left then gives 2.
            Type("tap UiStageArrow.BtnRight", "tap UiStageArrow.BtnRight");
            Assert.Equal(3, LocalPlayer.ins.localDisk.GetSelectedChapter());
            Type("tap UiStageArrow.BtnLeft", "tap UiDifficultyItem#2.OnClick");
            Assert.Equal((2, Difficulty.Hard), (LocalPlayer.ins.localDisk.GetSelectedChapter(), LocalPlayer.ins.localDisk.difficulty));

            // Right from character 1 skips the unowned 2 to 3, a further right stays at 3, and
            // left returns to 1.
            Type("tap UiCharacterSelect.BtnChangeRight");
            Assert.Equal(3, LocalPlayer.ins.selectedCharacter);
            Type("tap UiCharacterSelect.BtnChangeRight");
            Assert.Equal(3, LocalPlayer.ins.selectedCharacter);
            Type("tap UiCharacterSelect.BtnChangeLeft");
            Assert.Equal(1, LocalPlayer.ins.selectedCharacter);
            Assert.Empty(Debug.exceptions);
        }
    }

    /// <summary>
    /// Stage 1-6 asks its price, and Yes with 0 gold is refused. After the cheat, it is bought for
    /// STAGE_OPEN_COST, unlocked, and opens its info on the next tap.
    /// </summary>
    [Fact]
    public void LockedStageOpensForItsGoldAfterYesAndWithoutTheGoldTheRefusalShows()
    {
        using (Session s = new Session())
        {
            s.ToLobby();
            LocalPlayer.ins.localDisk.SetTutorialStep(4, LocalPlayer.ins.userCode);   // the tutorial stages played
            Type("tap UiGameModeItem#0.Btn_Click", "wait 1", "tap UiGameStageItem#5.OnClick");
            Assert.Equal(string.Format(Msg.ASK_BUY_STAGE, 1, 6), UiAsk.Ins.uiAskBuyStage.lbDesc.text);
            Type("tap UiAsk.BtnYes", "wait 1");
            // A new player's gold is still 0 after the refusal.
            Assert.Equal((Msg.NET_ERR_COIN_LACK, 0), (Asked(), Gold()));
            Type("tap UiAsk.BtnYes");

            Session.Net((n, r) => n.Send_Cheat(r));
            Type("tap UiGameStageItem#5.OnClick", "tap UiAsk.BtnYes", "wait 1");
            // With cheat gold G the balance is G − STAGE_OPEN_COST, and null means no message
            // followed.
            Assert.Equal((null, GameServer.CHEAT_GOLD - GameCost.STAGE_OPEN_COST), (Asked(), Gold()));
            Assert.True(LocalPlayer.ins.inven_chapter_stage.IsUnLock(1, 6));
            Type("tap UiGameStageItem#5.OnClick");
            Assert.Equal("STAGE MODE 1-6", UiStageInfo.ins.lbStage.text);
            Assert.Empty(Debug.exceptions);
        }
    }

    /// <summary>
    /// Pressing character #1, which is not owned, shows no info. Pressing owned #0 shows its
    /// description until the release hides it.
    /// </summary>
    [Fact]
    public void LongPressOnAnOwnedCharacterShowsItsInfoUntilReleasedAndOnOneNotOwnedNothing()
    {
        using (Session s = new Session())
        {
            s.ToLobby();
            Type("tap UiBottomMenuItem#0.OnClick", "wait 1", "tap UiShop_Menu_Item#1.BtnClick", "tap UiShop_Char_Item#1.Btn_Press");
            Assert.False(UiCharacterInfoSimple.ins.gameObject.activeSelf);
            Type("tap UiShop_Char_Item#0.Btn_Press");
            // The text is character 1's description id, looked up in the language chart.
            Assert.Equal(Chart_Lng.Get(Chart_Character.dicData[1].desc_id), UiCharacterInfoSimple.ins.m_lbDesc.text);
            Assert.True(UiCharacterInfoSimple.ins.gameObject.activeSelf);
            Type("tap UiShop_Char_Item#0.Btn_Relese");
            Assert.False(UiCharacterInfoSimple.ins.gameObject.activeSelf);
            Assert.Empty(Debug.exceptions);
        }
    }

    /// <summary>
    /// Gacha without gold is refused. With the cheat's gold and the draw fixed to the first
    /// character row of the table, it gives that prize for 1000 gold. Drawing it again is refused
    /// as already owned.
    /// </summary>
    [Fact]
    public void GachaIsRefusedWithoutGoldThenShowsAndGivesAPrizeOfTheTableForItsThousandGoldAndRefusesOneOwned()
    {
        using (Session s = new Session())
        {
            s.ToLobby();
            Type("tap UiBottomMenuItem#1.OnClick", "wait 1", "tap UiGacha.Btn_GachaOk", "tap UiGacha.Btn_GachaNow");
            Assert.Equal(Msg.NET_ERR_COIN_LACK, Asked());
            Type("tap UiAsk.BtnYes");
            Session.Net((n, r) => n.Send_Cheat(r));
            // Always makes every server draw return the index of the first gacha row whose
            // category is a character, so both draws give the same prize.
            s.server.random = new Always(new ServerCharts(null).gacha.FindIndex(g => g["item_category"] == "RpgCharacter"));
            Type("tap UiGacha.Btn_GachaNow");
            // The prize row is looked up by the item code of the last gacha reply.
            Chart_Gacha_Data prize = Chart_Gacha.dicData[NetManager.last_rdata_gacha.itemCodeInt];
            Assert.Equal((null, Chart_Lng.Get(prize.name_id)), (Asked(), UiGacha.ins.m_icon.m_lbName.text));
            Assert.Equal(GameServer.CHEAT_GOLD - 1000, Gold());
            Assert.True(LocalPlayer.ins.inven_item2.HasItem(prize.id));
            Type("tap UiGacha.Btn_GachaNow");   // the same prize again
            Assert.Equal(Msg.GACHA_ALREADY_HAS_ITEM, Asked());
            Assert.Empty(Debug.exceptions);
        }
    }

    /// <summary>
    /// After domi's user-mode score of 700, the stage page shows no record in its first row and
    /// domi in the own row. The user mode's first-place reward is offered there and gives 5000 gold
    /// once. The user page then shows domi first with 700, and no reward is offered again.
    /// </summary>
    [Fact]
    public void RankingShowsTheStageAndUserPagesWithTheOwnRowAndTheRewardOfEitherModeIsGainedOnce()
    {
        using (Session s = new Session())
        {
            s.ToLobby("domi");
            // Sent straight to the server as a user-mode game before the ranking opens.
            Session.Net((n, r) => n.GameResult_Send(new SData_GameResult { score = "700", type = NetCode.GAME_TYPE_USER }, true, r));
            Type("tap UiBottomMenuItem#2.OnClick", "wait 2");
            UiRankItem[] rows = UiRank.ins.GetComponentsInChildren<UiRankItem>();
            Assert.Equal((eModeList.Stage, Msg.NO_RECORD, "domi"), (UiRank.ins.viewMode, rows[0].m_lbName.text, rows[5].m_lbName.text));
            Assert.True(UiRankReward.ins.IsActive());   // the user mode's first place, offered on the stage page
            Type("tap UiRankReward.BtnGain", "wait 1");
            Assert.Equal((5000, true), (Gold(), UiGetItem.ins.gameObject.activeSelf));

            // BtnClose dismisses the item popup, and the second page arrow switches to the user
            // mode.
            Type("tap UiBackBlind.BtnClose", "tap UiRank_PageArrow#1.Btn_Active", "wait 2");
            Assert.Equal((eModeList.User, "domi", "700", "domi"), (UiRank.ins.viewMode, rows[0].m_lbName.text, rows[0].m_lbScoreRanker.text, rows[5].m_lbName.text));
            Assert.False(UiRankReward.ins.IsActive() || UiGetItem.ins.gameObject.activeSelf);
            Assert.Empty(Debug.exceptions);
        }
    }

    /// <summary>
    /// The daily reward shows on the mode menu, and only day #1's item can be gained, adding that
    /// day's reward_gold. A restart the same day neither adds gold nor shows the panel.
    /// </summary>
    [Fact]
    public void DailyRewardShowsOnTheModeMenuAndTodaysRewardIsGainedOnceIntoTheWallet()
    {
        using (Session s = new Session())
        {
            s.ToLobby();
            Type("wait 1");
            Assert.True(UiDailyReward.ins.gameObject.activeSelf);
            Assert.NotEqual("", Host.Do("tap UiDailyRewardDay#2.BtnGain"));   // not today's: its button is off
            Type("tap UiDailyRewardDay#1.BtnGain", "wait 2");
            // A new player's wallet starts at 0, so Gold equals day 1's reward.
            int reward = Chart_DailyReward.dicData[1].reward_gold;
            Assert.Equal((reward, true), (Gold(), UiGetItem.ins.gameObject.activeSelf));
            Type("tap UiBackBlind.BtnClose", "wait 1");
            Assert.False(UiDailyReward.ins.gameObject.activeSelf || UiGetItem.ins.gameObject.activeSelf);

            DailyReward.daily_lastGainRealDate = null;   // a new start of the game, the same day
            // The return value of ToTitleEnd is not checked here.
            s.ToTitleEnd();
            Assert.True(Engine.RunUntil(Session.ModeMenuShown, 10f));
            Type("wait 1");
            // Same gold and no panel: the claim was kept even though the local date was cleared.
            Assert.Equal((reward, false), (Gold(), UiDailyReward.ins.gameObject.activeSelf));
            Assert.Empty(Debug.exceptions);
        }
    }

    /// <summary>The server's draw, always the same prize.</summary>
    class Always : System.Random
    {
        /// <summary>
        /// Only Next(int) is overridden; it ignores its bound and returns this index, so the index
        /// must stay inside the caller's range, and other Random calls still draw normally.
        /// </summary>
        readonly int m_index;
        public Always(int _index) { m_index = _index; }
        public override int Next(int _max) { return m_index; }
    }
}
