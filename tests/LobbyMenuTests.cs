/*
 * Checks the lobby menus a new player reaches: shop, options, exit, community links and device
 * icons. Each test runs its job through InLobby, which opens a fresh Session, takes it to the
 * lobby, runs the job, then asserts that no exception was logged before the session is disposed.
 * Jobs type Host lines with Type, read any shown message with Asked, and several restart with
 * ToTitleEnd to show that the server kept the wallet, options or purchases. Tests that set static
 * values such as the battery, network or quit flag put them back before leaving.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Session;

// The lobby's shop, options, exit, Cafe links and device icons, typed from the start (the example's Host) against the
// server stand-in, as a new player finds them.
public class LobbyMenuTests
{
    /// <summary>
    /// Host lines for the bottom menu's first item, the shop, and its fourth item, the options.
    /// </summary>
    const string SHOP = "tap UiBottomMenuItem#0.OnClick", OPTION = "tap UiBottomMenuItem#3.OnClick";

    /// <summary>Starts a new player's game up to the lobby's mode menu, does the job there and checks that nothing threw.</summary>
    static void InLobby(System.Action<Session> _job)
    {
        // The using block disposes the session even when an assert in the job throws; the
        // exception check runs only if the job finished.
        using (Session s = new Session())
        {
            s.ToLobby();
            _job(s);
            Assert.Empty(Debug.exceptions);
        }
    }

    static int Gems() { return (int)LocalPlayer.ins.wallet.jem; }

    /// <summary>
    /// The shop lists gem items with prices, and a cash purchase fails until the store answer is
    /// set, then pays 100 gems. Ad gems rise by ADS_REWARD each watch up to ADS_DAY_LIMIT, and one
    /// more watch is refused. After a restart the count is unchanged.
    /// </summary>
    [Fact]
    public void J16_ShopListsGemsWithPricesCashIsAnsweredUnpaidOrPaidAdGemsStopAtTheServersLimitAndTheServerKeepsThem()
    {
        InLobby(s =>
        {
            // Type returns the screen text, so the prices are matched in their listed order.
            Assert.Contains("3 GEM | ₩1,100 | 100 GEM | ₩2,200 | 220 GEM", Type(SHOP));
            Type("tap UiShop_Jem_Item#1.BtnClick");
            // With no paid store answer, the purchase fails and no gems are added.
            Assert.Equal((Msg.ERR_PURCHASE_FAIL, 0), (Asked(), Gems()));
            Type("tap UiAsk.BtnYes");
            Purchaser.SetNextPurchasePaid("bill-1");   // the store's answer a payment would give
            Type("tap UiShop_Jem_Item#1.BtnClick");
            // Null means no message; the purchase opens the item popup instead.
            Assert.Equal((null, 100, true), (Asked(), Gems(), UiGetItem.ins.gameObject.activeSelf));
            Type("tap UiGetItem.In_DissMiss");
            // Runs i from 1 to ADS_DAY_LIMIT inclusive; after watch i the total is 100 +
            // ADS_REWARD × i, e.g. for a reward r the third watch leaves 100 + 3r.
            for (int i = 1; i <= GameServer.ADS_DAY_LIMIT; i++)
            {
                Type("tap UiShop_Jem_Item#0.BtnClick");
                Assert.Equal(100 + GameServer.ADS_REWARD * i, Gems());
                Assert.Equal(GameDesc.ItemGet_Ads(GetItemData.Get(eItemCategory.Gem, 0, GameServer.ADS_REWARD)), UiGetItem.ins.lbText.text);
                Type("tap UiGetItem.In_DissMiss");
            }
            // One watch past the limit: the server refuses and the count stays.
            Type("tap UiShop_Jem_Item#0.BtnClick");
            int gems = 100 + GameServer.ADS_REWARD * GameServer.ADS_DAY_LIMIT;
            Assert.Equal((Msg.ERR_ADS_LIMIT_OVER, gems), (Asked(), Gems()));
            // The count read once the mode menu shows again comes from what the server kept.
            Assert.False(s.ToTitleEnd());
            Assert.True(Engine.RunUntil(Session.ModeMenuShown, 10f));
            Assert.Equal(gems, Gems());
        });
    }

    /// <summary>
    /// Three version taps grant the cheat's gold and gems, and a fourth shows nothing. In the shop,
    /// the owned character asks nothing and the 150-gem one is refused for lack of gems. The
    /// 100-gem one spends all 100 gems and is then marked owned, so tapping it again asks nothing.
    /// </summary>
    [Fact]
    public void J27_J17_TheVersionsThirdTapGrantsTheCheatWhoseGemsBuyACharacterNotOneTheyCannotPayNorOneOwned()
    {
        InLobby(s =>
        {
            UiOption.m_versionTouch = 0; // the taps are counted once a run of the game
            // Only two taps, so no message yet.
            Type(OPTION, "tap UiOption.Btn_Version", "tap UiOption.Btn_Version");
            Assert.Null(Asked());
            Type("tap UiOption.Btn_Version");
            Assert.Equal((Msg.SUCCESS, GameServer.CHEAT_GOLD, GameServer.CHEAT_GEM), (Asked(), (int)LocalPlayer.ins.wallet.gold, Gems()));
            // The tap after the grant shows no message.
            Type("tap UiAsk.BtnYes", "tap UiOption.Btn_Version");
            Assert.Null(Asked());

            Type(SHOP, "tap UiShop_Menu_Item#1.BtnClick", "tap UiShop_Char_Item#0.BtnClick");   // the character owned from the start
            Assert.Null(Asked());
            Type("tap UiShop_Char_Item#2.BtnClick");                                                // 150 gems
            Assert.True(UiAsk.Ins.uiAskBuyCharacter.gameObject.activeSelf);
            Type("tap UiAsk.BtnYes");
            // The refusal leaves the cheat's 100 gems untouched.
            Assert.Equal((Msg.NET_ERR_JEM_LACK, 100), (Asked(), Gems()));
            Type("tap UiAsk.BtnYes", "tap UiShop_Char_Item#1.BtnClick", "tap UiAsk.BtnYes");          // 100 gems
            // Taken among the active cards only, at the same position as the tapped #1, so the
            // card just bought is the one checked.
            UiShop_Char_Item bought = Object.FindObjectsOfType<UiShop_Char_Item>().Where(i => i.isActiveAndEnabled).ElementAt(1);
            // Inventory id 2 is the character bought, and its card swaps the price for the owned
            // mark.
            Assert.Equal((0, true, true, false), (Gems(), LocalPlayer.ins.inven_char.HasItem(2), bought.goHasCharacter.activeSelf, bought.goCost.activeSelf));
            Type("tap UiShop_Char_Item#1.BtnClick");
            Assert.Null(Asked());
        });
    }

    /// <summary>
    /// With no wallet account, the payment tab shows the need-account text. Buying there asks to
    /// download, and Yes opens the wallet store page without granting character 11. The caution
    /// panel's button opens the same page, and Close hides the panel.
    /// </summary>
    [Fact]
    public void J18_J19_MPayIsNotSubscribedAndItsWalletLinkOpensTheStorePage()
    {
        InLobby(s =>
        {
            Type(SHOP, "tap UiShop_Menu_Item#2.BtnClick");
            Assert.Equal(Msg.ERR_MPAY_NEED_ACOUNT, UiTopMoney.ins.lbMpayValue.text);
            // Cleared first, so the assert sees only the URL this flow opens.
            Application.lastOpenedURL = null;
            Type("tap UiShop_Char_Item#0.BtnClick", "tap UiAsk.BtnYes");
            Assert.Equal(Msg.ASK_MPAY_DOWNLOAD, Asked());
            Type("tap UiAsk.BtnYes");
            Assert.Equal((AppSetting.MARKET_MECON_WALLET, false), (Application.lastOpenedURL, LocalPlayer.ins.inven_char.HasItem(11)));

            Application.lastOpenedURL = null;
            Type("tap UiShop.Btn_ShowMpayCaution");
            Assert.Equal(Msg.MPAY_CAUTION_TITLE, UiMPayCaution.ins.m_lbTitle.text);
            Type("tap UiMPayCaution.Btn_OpenMpay", "tap UiMPayCaution.BtnClose");
            Assert.Equal((AppSetting.MARKET_MECON_WALLET, false), (Application.lastOpenedURL, UiMPayCaution.ins.gameObject.activeSelf));
        });
    }

    /// <summary>
    /// Back presses close the top layers until the exit dialog shows. Cancel closes it without
    /// quitting and leaves the mode menu, then one more back and Exit set the quit flag.
    /// </summary>
    [Fact]
    public void J28_TheBackKeysExitDialogStaysOnCloseAndQuitsOnExit()
    {
        InLobby(s =>
        {
            // Cleared so no quit from an earlier test can pass the check.
            Application.quitRequested = false;
            // each back first closes what is on top: the daily reward (claiming it), its note; then the exit dialog over the mode menu
            for (int i = 0; i < 6 && !UiExit.Ins.gameObject.activeSelf; i++) Type("back");
            Assert.Equal(Msg.GAME_EXIT, UiExit.Ins.m_lng_title.text);
            Type("tap UiExit.BtnCancel");
            Assert.False(UiExit.Ins.gameObject.activeSelf || Application.quitRequested);
            Assert.True(Session.ModeMenuShown());
            Type("back", "tap UiExit.BtnExit");
            Assert.True(Application.quitRequested);
            // Reset so later tests do not start with a quit requested.
            Application.quitRequested = false;
        });
    }

    /// <summary>
    /// All four toggles flip and keep their new state over a restart. With the server stopped, the
    /// push toggle shows a connection error and keeps its earlier state.
    /// </summary>
    [Fact]
    public void J24_OptionTogglesAreKeptOverANewStartPushOnTheServerAndItsFailureChangesNothing()
    {
        InLobby(s =>
        {
            Type(OPTION);
            UiOption o = UiOption.ins;
            // Read before the taps, in the same order as the toggles, so each can be compared
            // negated after the restart.
            bool[] before = { o.bgm_on.activeSelf, o.sound_on.activeSelf, o.vibe_on.activeSelf, o.m_push_on.activeSelf };
            Type("tap UiOption.Btn_BGM_Toggle", "tap UiOption.Btn_Sound_Toggle", "tap UiOption.Btn_Vibration_Toggle", "tap UiOption.Btn_Push_Alarm_Toggle");
            Assert.False(s.ToTitleEnd());
            Assert.True(Engine.RunUntil(Session.ModeMenuShown, 10f));
            Type(OPTION);
            Assert.Equal(before.Select(b => !b), new[] { o.bgm_on.activeSelf, o.sound_on.activeSelf, o.vibe_on.activeSelf, o.m_push_on.activeSelf });
            Assert.Equal(before[0] ? 1 : 0, PlayerPrefs.GetInt("dlieeoai2o2909daBgm"));

            // Stopping the in-process server makes the next toggle's request fail.
            s.server.Stop();
            Type("tap UiOption.Btn_Push_Alarm_Toggle");
            // The {0} placeholder is removed, so only the fixed start of the message is matched.
            Assert.StartsWith(Msg.NET_ERR_CONNECTION.Replace("{0}", ""), Asked());
            Assert.Equal(!before[3], o.m_push_on.activeSelf);
        });
    }

    /// <summary>
    /// Contact opens a mail link, and the terms and privacy buttons open pages under
    /// AppSetting.server. The tutorial shows four pictures, sets the watched flag and closes.
    /// </summary>
    [Fact]
    public void J24_ContactTermsPrivacyAndTheTutorialPicturesOpenFromTheOptions()
    {
        InLobby(s =>
        {
            Type(OPTION, "tap UiOption.Btn_Contact");
            Assert.StartsWith("mailto:", Application.lastOpenedURL);
            Type("tap UiOption.Btn_TermsOfService");
            Assert.Equal(AppSetting.server + "policy/domi-termsofservice-ko.html", Application.lastOpenedURL);
            Type("tap UiOption.Btn_PrivacyPolicy");
            Assert.Equal(AppSetting.server + "policy/domi-policy-ko.html", Application.lastOpenedURL);

            Type("tap UiOption.Btn_Tutorial");
            UiTutorial t = UiTutorial.ins;
            // Opening the pictures stores the watched flag on the local disk.
            Assert.True(t.isVisible && LocalPlayer.ins.localDisk.HasFalg("FLAG_TUTORIAL_WATCHED1"));
            Assert.Equal(new[] { "tu1", "tu2", "tu3", "tu4" }, new[] { t.m_ui2DSprite_1, t.m_ui2DSprite_2, t.m_ui2DSprite_3, t.m_ui2DSprite_4 }.Select(p => p.sprite2D.name));
            Type("tap UiTutorial.BtnClose");
            Assert.False(t.isVisible);
        });
    }

    /// <summary>
    /// Picking the language in use keeps the Main scene and the list open. Another language reloads
    /// the Title scene, and the lobby then shows English text.
    /// </summary>
    [Fact]
    public void J25_AnotherLanguageReloadsTheTitleAndTheLobbyComesInItTheSameOneDoesNothing()
    {
        InLobby(s =>
        {
            Type(OPTION, "tap UiOption.Btn_ChangeLangue", "tap UiSelectLangueItem#0.BtnClick");     // Korean, the one in use
            Assert.True(SceneManager.GetActiveScene().name == "Main" && UiSelectLangue.ins.gameObject.activeSelf);
            // The wait covers the reload into the Title scene.
            Type("tap UiSelectLangueItem#1.BtnClick", "wait 8");
            Assert.Equal("Title", SceneManager.GetActiveScene().name);
            Type("tap UiTapToStart.BtnClose");
            Assert.True(Engine.RunUntil(Session.ModeMenuShown, 10f));
            Assert.Equal((SystemLanguage.English, "Mode select"), (LocalLanguage.currentLanguage, UiCategoryGuide.ins.lbTitle.text));
        });
    }

    /// <summary>
    /// Logging out returns to Title with the stored user code removed. The next sign-in restores
    /// the same code.
    /// </summary>
    [Fact]
    public void J26_LogOutGoesBackToTheTitleAndTheNextSignInFindsTheSameAccount()
    {
        InLobby(s =>
        {
            string userCode = LocalPlayer.ins.userCode;
            Type(OPTION, "tap UiOption.Btn_LogOut", "wait 8");
            // -1 is GetString's default, returned when the key is not set.
            Assert.Equal(("Title", "-1"), (SceneManager.GetActiveScene().name, PlayerPrefs.GetString("domidomi_user_code205", "-1")));
            Type("tap UiTapToStart.BtnClose");
            Assert.True(Engine.RunUntil(Session.ModeMenuShown, 10f));
            Assert.Equal(userCode, LocalPlayer.ins.userCode);
        });
    }

    /// <summary>
    /// The notice button and the options' second button each set the widget position and then open
    /// a menu and the home page, recorded in this order.
    /// </summary>
    [Fact]
    public void J29_TheNoticeAndCommunityButtonsReachTheNaverCafe()
    {
        InLobby(s =>
        {
            // Cleared so only this test's calls are compared.
            GLink.calls.Clear();
            Type("tap UiBtn.BtnClick", OPTION, "tap UiBtn#1.BtnClick");
            Assert.Equal(new[] { "setWidgetStartPosition(False, 60)", "executeMenu(522)", "setWidgetStartPosition(False, 60)", "executeHome()" }, GLink.calls);
        });
    }

    /// <summary>
    /// The icons start as full battery, not charging, on Wi-Fi. At 0.4 while charging with no
    /// network, only the first battery bar, the charge icon and the fail icon show.
    /// </summary>
    [Fact]
    public void J30_TheDeviceIconsFollowTheBatteryChargeAndNetwork()
    {
        InLobby(s =>
        {
            Transform body = UiDeviceStaus.ins.body;
            // True when the named child under the body is active; for a missing name, Find returns
            // null and the access throws.
            System.Func<string, bool> on = _icon => body.Find(_icon).gameObject.activeSelf;
            Assert.Equal(new[] { true, true, true, false, true, false }, new[] { "Battery/1", "Battery/2", "Battery/3", "Charge/Icon", "Net/Wifi", "Net/Fail" }.Select(on));
            try
            {
                SystemInfo.batteryLevel = 0.4f;
                SystemInfo.batteryStatus = BatteryStatus.Charging;
                Application.internetReachability = NetworkReachability.NotReachable;
                Type("wait 6");
                Assert.Equal(new[] { true, false, false, true, false, true }, new[] { "Battery/1", "Battery/2", "Battery/3", "Charge/Icon", "Net/Wifi", "Net/Fail" }.Select(on));
            }
            finally
            {
                // Restored to full, discharging and LAN in the finally, so later tests see these
                // values.
                SystemInfo.batteryLevel = 1f;
                SystemInfo.batteryStatus = BatteryStatus.Discharging;
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        });
    }
}

