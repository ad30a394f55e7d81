/*
 * Persists across scene loads, holding account fields, balance and market price as strings. It
 * wraps the server login and balance-refresh calls behind blocking overlays. Balances are integer
 * strings scaled by 100000000: GetMPay turns them into a two-decimal display, and MinusMPay
 * subtracts whole units. With auto-refresh on, returning to the foreground refreshes the balance,
 * or logs in when account fields are empty.
 */
using System;
using UnityEngine;

public class MPay : MonoBehaviour {
    public static MPay ins {get; private set; }

    public string pay_Account = "";
    public string mno = "";
    public string balance = "0";
    public string market_price = "0";

    private bool m_autoRefresh = false;

    public void MinusMPay(int _mpay) {
        BigInt _mpayValue = new BigInt((long)_mpay);
        // Scales whole units to the stored form; for example, 3 becomes 300000000 before it is
        // subtracted.
        _mpayValue = _mpayValue * new BigInt("100000000");
        BigInt _originalValue = new BigInt(balance);
        this.balance = (_originalValue - _mpayValue).ToString();
        GameEvent.Event_Mpay_Changed_Balance(this.balance);
    }

    public string GetMPay() {
        // Multiplying by 100 before the integer division keeps two decimals. For example,
        // 123456789 becomes 12345678900 / 100000000 = 123, shown as 1.23, and 5000000 gives 5,
        // shown as 0.05.
        BigInt _mpayValue = new BigInt(balance) * (BigInt)100;
        BigInt _mpayDivide = new BigInt("100000000");
        string _MPY = (_mpayValue / _mpayDivide).ToString();
        if (_MPY.Length == 0) {
            return "0.00";
        } else if (_MPY.Length == 1) {
            return "0.0" + _MPY;
        } else if (_MPY.Length == 2) {
            return "0." + _MPY;
        } else {
            //소수점 넣기
            return _MPY.Insert(_MPY.Length - 2, ".");
        }
    }

    public void SetBalance(string _balance) {
        this.balance = _balance;
    }

    public void SetMarketPrice(string _market_price) {
        this.market_price = _market_price;
    }

    public bool HasAccount() {
        if (string.IsNullOrEmpty(mno)) { return false; }
        if (string.IsNullOrEmpty(pay_Account)) { return false; }
        return true;
    }

    internal void SetUserInfo(RData_Mpay_Login _rdata) {
        this.pay_Account = _rdata.pay_account;
        this.mno = _rdata.mno;
        this.balance = _rdata.balance;
        GameEvent.Event_Mpay_Login();
    }

    internal void ClearInfo() {
        this.mno = "";
        this.balance = "";
        this.market_price = "";
    }

    //초기화 함수.
    public static void Ready() {
        if(ins == null) {
            GameObject temp = new GameObject("MPay");
            DontDestroyOnLoad(temp);
            ins = temp.AddComponent<MPay>();
        }
    }

    public void Login(Action<PResult> _onFinish) {
        // Overlays are raised with this object as owner and dismissed before the caller's handler
        // runs.
        PUiSuperBlind.ins.BringIn(this.gameObject);
        UiNetConnecting.ins.BringIn(this);
        NetManager.Get().MpayLogin_Send((PResult _result)=> {
            PUiSuperBlind.ins.DissMiss(this.gameObject);
            UiNetConnecting.ins.DissMiss(this);
            _onFinish(_result);
        });
    }

    public void RefreshBalance(Action<PResult> _onFinish) {
        PUiSuperBlind.ins.BringIn(this.gameObject);
        UiNetConnecting.ins.BringIn(this);

        NetManager.Get().Mpay_Refresh_Balance_Send((PResult _result) => {
            PUiSuperBlind.ins.DissMiss(this.gameObject);
            UiNetConnecting.ins.DissMiss(this);
            _onFinish(_result);
        });
    }

    internal void SetAutoRefresh(bool _b) {
        m_autoRefresh = _b;
    }

    private void OnApplicationPause(bool pause) {
        if (m_autoRefresh == true) {//background -> foreground
            if(pause == false) {
                // Results are ignored; both calls still show and then dismiss the connecting
                // overlays.
                if (HasAccount()) {//계정이 있다.
                    RefreshBalance((PResult _result) => {});
                } else {//로그인
                    Login((PResult _result)=> { });
                }
            }            
        }
    }
}
