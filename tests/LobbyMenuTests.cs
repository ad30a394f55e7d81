using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The lobby's shop, options, exit, Cafe links and device icons, typed from the start (the example's Host) against the
// server stand-in, as a new player finds them.
public class LobbyMenuTests
{
    const string SHOP = "tap UiBottomMenuItem#0.OnClick", OPTION = "tap UiBottomMenuItem#3.OnClick";

    /// <summary>Types the lines (each must reach its handler) and gives what the screen then shows.</summary>
    static string Type(params string[] _lines)
    {
        foreach (string l in _lines) Assert.Equal("", Host.Do(l));
        return Host.Screen_();
    }

    static string Asked() { return UiAsk.Ins.gameObject.activeSelf ? UiAsk.Ins.uiAskMessage.lbMessage.text : null; }
    static int Gems() { return (int)LocalPlayer.ins.wallet.jem; }

    [Fact]
    public void J16_ShopListsGemsWithPricesCashIsAnsweredUnpaidAdGemsStopAtTheServersLimit()
    {
        using (Session s = new Session())
        {
            s.ToLobby();
            Assert.Contains("3 GEM | ₩1,100 | 100 GEM | ₩2,200 | 220 GEM", Type(SHOP));
            Type("tap UiShop_Jem_Item#1.BtnClick");
            Assert.Equal((Msg.ERR_PURCHASE_FAIL, 0), (Asked(), Gems()));
            Type("tap UiAsk.BtnYes");
            for (int i = 1; i <= GameServer.ADS_DAY_LIMIT; i++)
            {
                Type("tap UiShop_Jem_Item#0.BtnClick");
                Assert.Equal(GameServer.ADS_REWARD * i, Gems());
                Assert.Equal(GameDesc.ItemGet_Ads(GetItemData.Get(eItemCategory.Gem, 0, GameServer.ADS_REWARD)), UiGetItem.ins.lbText.text);
                Type("tap UiGetItem.In_DissMiss");
            }
            Type("tap UiShop_Jem_Item#0.BtnClick");
            Assert.Equal((Msg.ERR_ADS_LIMIT_OVER, GameServer.ADS_REWARD * GameServer.ADS_DAY_LIMIT), (Asked(), Gems()));
            Assert.Empty(Debug.exceptions);
        }
    }

    [Fact]
    public void J27_J17_TheVersionsThirdTapGrantsTheCheatWhoseGemsBuyACharacterNotOneTheyCannotPayNorOneOwned()
    {
        using (Session s = new Session())
        {
            s.ToLobby();
            UiOption.m_versionTouch = 0; // the taps are counted once a run of the game
            Type(OPTION, "tap UiOption.Btn_Version", "tap UiOption.Btn_Version");
            Assert.Null(Asked());
            Type("tap UiOption.Btn_Version");
            Assert.Equal((Msg.SUCCESS, GameServer.CHEAT_GOLD, GameServer.CHEAT_GEM), (Asked(), (int)LocalPlayer.ins.wallet.gold, Gems()));
            Type("tap UiAsk.BtnYes", "tap UiOption.Btn_Version");
            Assert.Null(Asked());

            Type(SHOP, "tap UiShop_Menu_Item#1.BtnClick", "tap UiShop_Char_Item#0.BtnClick");   // the character owned from the start
            Assert.Null(Asked());
            Type("tap UiShop_Char_Item#2.BtnClick");                                                // 150 gems
            Assert.True(UiAsk.Ins.uiAskBuyCharacter.gameObject.activeSelf);
            Type("tap UiAsk.BtnYes");
            Assert.Equal((Msg.NET_ERR_JEM_LACK, 100), (Asked(), Gems()));
            Type("tap UiAsk.BtnYes", "tap UiShop_Char_Item#1.BtnClick", "tap UiAsk.BtnYes");          // 100 gems
            UiShop_Char_Item bought = Object.FindObjectsOfType<UiShop_Char_Item>().Where(i => i.isActiveAndEnabled).ElementAt(1);
            Assert.Equal((0, true, true, false), (Gems(), LocalPlayer.ins.inven_char.HasItem(2), bought.goHasCharacter.activeSelf, bought.goCost.activeSelf));
            Type("tap UiShop_Char_Item#1.BtnClick");
            Assert.Null(Asked());
            Assert.Empty(Debug.exceptions);
        }
    }

    [Fact]
    public void J18_J19_MPayIsNotSubscribedAndItsWalletLinkOpensTheStorePage()
    {
        using (Session s = new Session())
        {
            s.ToLobby();
            Type(SHOP, "tap UiShop_Menu_Item#2.BtnClick");
            Assert.Equal(Msg.ERR_MPAY_NEED_ACOUNT, UiTopMoney.ins.lbMpayValue.text);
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
            Assert.Empty(Debug.exceptions);
        }
    }
}
