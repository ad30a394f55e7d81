/*
 * One character card in the shop. SetInfo stores the chart data, and UpdateDisplay refreshes the
 * icon, name, cost, owned marker, and text from it. Clicking an unowned card asks for
 * confirmation. On OK, gem characters are bought through BuyManager.BuyCharacter, while others go
 * through MPay.ins: refresh the balance if an account exists, otherwise log in, then
 * Buy_Character_Mpay. Failed MPay steps show a notice, and a failed login offers the wallet app. A
 * successful purchase plays UnLock with PUiSuperBlind raised. Pressing an owned card shows an info
 * popup at the touch point.
 */
using System.Collections;
using UnityEngine;

public class UiShop_Char_Item : MonoBehaviour {
    Chart_Character_Data data;

    [Header("-번역")]
    public UILabel m_lbAlreadyHas;

    public GameObject goHasCharacter;
    public GameObject goCost;
    public UILabel lbCost;
    public UILabel lbName;
    public UISprite icon;
    public PAnimRoot animRoot;

    public void Initlize() {
        animRoot.Initlize();
    }
    #region BringIn-------------------------
    internal void SetInfo(Chart_Character_Data _data) {
        data = _data;
    }
    public void ResetGameObjectNameForSort() {
        // The object is named by id with at least two digits, e.g. 7 becomes "07", so name order
        // follows id order up to 99.
        name = data.id.ToString("00");
    }
    public void UpdateDisplay() {
        Update_Icon();
        Update_Name();
        Update_Cost();
        Update_Has();
        Update_Language();
    }
    void Update_Language() {
        m_lbAlreadyHas.text = Msg.SHOP_ALREADY_HAVE;
    }
    void Update_Has() {
        // Owned characters show the owned marker instead of the cost.
        if (LocalPlayer.ins.inven_char.HasItem(data.id)) {
            goHasCharacter.SetActive(true);
            goCost.SetActive(false);
        }
        else {
            goHasCharacter.SetActive(false);
            goCost.SetActive(true);
        }
    }
    void Update_Cost() {
        lbCost.text = PUtil.ToMoney(data.GetCost());
    }
    public void Update_Name() {
        lbName.text = Chart_Lng.Get(data.name_id);
    }
    void Update_Icon() {
        icon.spriteName = UiSpriteName.GetShopCharacter(data.id);
        icon.MakePixelPerfect();
    }
    #endregion
    #region UI EVENT
    public void BtnClick() {
        // Clicks on owned characters are ignored, and only AskResult.OK from the confirmation
        // leads anywhere.
        if (GameUtil.HasCharacter(data.id)) return;

        UiAsk.Ins.In_BringIn_BuyCharacter(data.id, (AskResult _askBuy) => {
            switch (_askBuy) {
                case AskResult.OK: {
                        if (data.IsJemCharacter()) {
                            BuyManager.ins.BuyCharacter(data.id, (PResult _result) => {
                                if (_result.isSuccess) {
                                    // A failed gem purchase shows no message here, unlike the MPay
                                    // path.
                                    StartCoroutine(UnLock_Animation());
                                }
                            });
                        }
                        else {
                            // An existing account refreshes its balance first; otherwise login
                            // comes first. Either callback reaches Buy_MPayCharacter on success.
                            if (MPay.ins.HasAccount()) {
                                MPay.ins.RefreshBalance(Mpay_Refresh_Result);
                            }
                            else {
                                MPay.ins.Login(Mpay_Login_Result);
                            }
                        }
                    }
                    break;
            }
        });

    }
    void Mpay_Refresh_Result(PResult _result) {
        if (_result.isSuccess) {
            Buy_MPayCharacter();
        }
        else {
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes);
        }
    }
    void Mpay_Login_Result(PResult _result) {
        // Login success alone is not enough: an account must also exist afterwards, or the wallet
        // prompt is shown.
        if (_result.isSuccess && MPay.ins.HasAccount()) {
            Buy_MPayCharacter();
        }
        else {
            MPay_DownloadOrMakeWallet();
        }
    }
    void Buy_MPayCharacter() {
        BuyManager.ins.Buy_Character_Mpay(data.id, Buy_Character_Mpay_Result);
    }
    void Buy_Character_Mpay_Result(PResult _result) {
        if (_result.isSuccess) {
            StartCoroutine(UnLock_Animation());
        }
        else {
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes);
        }
    }
    void MPay_DownloadOrMakeWallet() {
        // If the wallet app is installed, the player is offered to open it; otherwise the store
        // page is offered. Each callback acts only on OK.
        if (AndroidUtil.IsAppInstalled(Const.MECON_WALLET_PACKAGE_NAME)) {
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, Msg.ASK_MPAY_OPEN_WALLET, AskType.YesNoCancel, MPay_WalletOpen_Result);
        }
        else {
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, Msg.ASK_MPAY_DOWNLOAD, AskType.YesNoCancel, MPay_Download_Result);
        }
    }
    void MPay_WalletOpen_Result(AskResult _r) {
        if (_r == AskResult.OK) {
            AndroidUtil.RunApp(Const.MECON_WALLET_PACKAGE_NAME);
        }
    }
    void MPay_Download_Result(AskResult _r) {
        if (_r == AskResult.OK) {
            Application.OpenURL(AppSetting.MARKET_MECON_WALLET);
        }
    }
    IEnumerator UnLock_Animation() {
        // The blind is raised before the clip and lowered after the clip's length in realtime
        // seconds, so the timing ignores Time.timeScale.
        PUiSuperBlind.ins.BringIn(gameObject);

        animRoot.Play("UnLock");
        yield return new WaitForSecondsRealtime(animRoot.GetLength("UnLock"));
        PUiSuperBlind.ins.DissMiss(gameObject);
    }

    public void Btn_Press() {
        // Only owned characters open the info popup; Btn_Relese dismisses it without checking.
        if (GameUtil.HasCharacter(data.id)) {
            UiCharacterInfoSimple.ins.SetCharacterId(data.id);
            UiCharacterInfoSimple.ins.SetPosition(UICamera.lastEventPosition);
            UiCharacterInfoSimple.ins.In_BringIn();
        }
    }

    public void Btn_Relese() {
        UiCharacterInfoSimple.ins.In_DissMiss();
    }

    #endregion
}
