using System;
using UnityEngine;

/// 구매 흐름: 스테이지 오픈(골드), 캐릭터(보석 / M.Pay), 보석(인앱결제 / 광고).
/// 서버와 통신하는 동안 연결중 표시를 띄우고, 실패는 알림 창으로 알린 뒤 결과를 _onFinish 로 돌려준다.
public class BuyManager : MonoBehaviour
{
    public static BuyManager ins { get; private set; }

    public static void Ready()
    {
        if (ins == null)
        {
            var go = new GameObject("BuyManager");
            DontDestroyOnLoad(go);
            ins = go.AddComponent<BuyManager>();
        }
    }

    /// 앞 스테이지가 열려 있어야 하고, 구매 확인 후 골드가 충분할 때만 서버에 구매를 보낸다.
    public void BuyStage(int _chapter, int _stage, Action<PResult> _onFinish)
    {
        var canOpen = LocalPlayer.ins.inven_chapter_stage.CanOpen(_chapter, _stage);
        if (canOpen.isSuccess == false)
        {
            Notice(canOpen, _onFinish);
            return;
        }

        UiAsk.Ins.In_BringIn_BuyStage(_chapter, _stage, (AskResult _ask) => {
            if (_ask != AskResult.OK)
            {
                var cancel = new PResult();
                cancel.SetFail(ResultType.Fail, null);
                PResult.Toss(_onFinish, cancel);
                return;
            }

            var canPay = LocalPlayer.ins.wallet.CanPay(GameCost.GetStageOpenCost(_chapter, _stage));
            if (canPay.isSuccess == false)
            {
                Notice(canPay, _onFinish);
                return;
            }
            Send(_r => NetManager.Get().BuyChapter_Send(_chapter, _stage, _r), _onFinish);
        });
    }

    /// 보석 캐릭터: 확인 창은 호출한 쪽이 이미 띄웠다.
    public void BuyCharacter(int _id, Action<PResult> _onFinish)
    {
        Send(_r => NetManager.Get().BuyCharacter_Send(_id, _r), _onFinish);
    }

    /// M.Pay 캐릭터: 같은 cmd010 에 M.Pay 의 mno 와 시세가 실린다. 실패 알림은 호출한 쪽이 띄운다.
    public void Buy_Character_Mpay(int _id, Action<PResult> _onFinish)
    {
        Send(_r => NetManager.Get().BuyCharacter_Send(_id, _r), _onFinish, null, false);
    }

    /// 구매 한도 확인 -> 마켓 결제 -> 영수증을 서버로. 보석은 서버가 지급한다.
    public void BuyJem(string _market_id, Action<PResult> _onFinish)
    {
        string price = Purchaser.ins.GetPrice(_market_id);
        Send(_r => NetManager.Get().BuyJem_Check_Send(price, _r), _onFinish, _check => {
            Purchaser.ins.BuyProductID(_market_id, (PResult _paid) => {
                if (_paid.isSuccess == false)
                {
                    Notice(_paid, _onFinish);
                    return;
                }

                var data = new SData_BuyJem();
                data.purchase_code = _market_id;
                data.bill_number = (string)_paid.extraData;
                data.price = price;
                Send(_r => NetManager.Get().BuyJem_Send(data, _r), _onFinish, _bought => {
                    foreach (var row in Chart_Shop_Jem.dicData.Values)
                    {
                        if (row.market_id == _market_id)
                        {
                            LocalPlayer.ins.wallet.PlusJem(row.value);
                            ShowGetJem(row.value, GameDesc.ItemGet_Shop, _bought, _onFinish);
                            return;
                        }
                    }
                    PResult.Toss(_onFinish, _bought);
                });
            });
        });
    }

    /// 광고 한도 확인 -> 광고 시청 -> 보석 지급 (지급은 NetManager 가 지갑에 더한다).
    public void BuyJemByAds(Action<PResult> _onFinish)
    {
        Send(_r => NetManager.Get().BuyJemByAds_Check_Send(_r), _onFinish, _check => {
            PAds.ins.ShowAd((PResult _watched) => {
                if (_watched.isSuccess == false)
                {
                    Notice(_watched, _onFinish);
                    return;
                }
                Send(_r => NetManager.Get().BuyJemByAds_Send(_r), _onFinish, _got => {
                    ShowGetJem(((RData_BuyJemByAds)_got.extraData).GetRewardInt(), GameDesc.ItemGet_Ads, _got, _onFinish);
                });
            });
        });
    }

    void ShowGetJem(int _jem, Func<GetItemData, string> _desc, PResult _result, Action<PResult> _onFinish)
    {
        var item = GetItemData.Get(eItemCategory.Gem, 0, _jem);
        UiGetItem.ins.In_BringIn(item, _desc(item), null);
        PResult.Toss(_onFinish, _result);
    }

    /// 서버 요청: 연결중 표시 동안 보내고, 실패면 (_notice 일 때) 알림 창, 성공이면 _onSuccess (없으면 _onFinish).
    void Send(Action<Action<PResult>> _send, Action<PResult> _onFinish, Action<PResult> _onSuccess = null, bool _notice = true)
    {
        PUiSuperBlind.ins.BringIn(gameObject);
        UiNetConnecting.ins.BringIn(this);
        _send((PResult _r) => {
            PUiSuperBlind.ins.DissMiss(gameObject);
            UiNetConnecting.ins.DissMiss(this);
            if (_r.isSuccess && _onSuccess != null)
                _onSuccess(_r);
            else if (_r.isSuccess || _notice == false)
                PResult.Toss(_onFinish, _r);
            else
                Notice(_r, _onFinish);
        });
    }

    void Notice(PResult _r, Action<PResult> _onFinish)
    {
        UiAsk.Ins.In_BringIn_Message(Msg.Notice, _r.message, AskType.Yes);
        PResult.Toss(_onFinish, _r);
    }
}
