/*
 * One gem offer. SetInfo stores the chart data. UpdateForBringIn sets the ad and hot tags, the
 * icon sprite, the amount text, and either the ad description or the store price. A click buys
 * through BuyManager, by ad when IsAds is true and otherwise by the entry's market id.
 */
using UnityEngine;

public class UiShop_Jem_Item : MonoBehaviour {
    public Chart_Shop_Jem_Data data;
    public GameObject goTagAds;
    public GameObject goTagHot;
    public GameObject goDescAds;
    public GameObject goDescCost;
    public UILabel lbJemValue;
    public UILabel lbCashValue;

    [Header("-번역")]
    public UILabel m_lbAdsDesc;

    public UISprite iconJem;
    public void SetInfo(Chart_Shop_Jem_Data _data) {
        data = _data;
    }
    public void ResetGameObjectNameForSort() {
        // The object is named by id with at least two digits, e.g. 4 becomes "04", so name order
        // follows id order.
        name = data.id.ToString("00");
    }

    public void BtnClick() {
        if (data.IsAds()) {
            BuyManager.ins.BuyJemByAds((PResult result) => {
            });
        }
        else {
            BuyManager.ins.BuyJem(data.market_id, (PResult result) => {
            });
        }
    }
    public void UpdateForBringIn() {
        UpdateForBringIn_Tags();
        UpdateForBringIn_JemIcon();
        UpdateForBringIn_Desc();
        Update_Language();
    }

    private void Update_Language() {
        m_lbAdsDesc.text = Msg.SHOP_ADS_FOR_JEM;
    }

    void UpdateForBringIn_Desc() {
        // For both ad and paid offers, the amount goes through PUtil.ToMoney and is inserted into
        // MsgFixed.X_JEM.
        lbJemValue.text = string.Format(MsgFixed.X_JEM, PUtil.ToMoney(data.value));

        if (data.IsAds()) {
            goDescAds.SetActive(true);
            goDescCost.SetActive(false);
        }
        else {
            goDescAds.SetActive(false);
            goDescCost.SetActive(true);
            // Only paid offers ask Purchaser for a localized price by market_id; ad offers show
            // the ad description instead.
            lbCashValue.text = Purchaser.ins.GetLocalizedPriceString(data.market_id);
        }
    }
    void UpdateForBringIn_JemIcon() {
        iconJem.spriteName = UiSpriteName.GetShopJem(data.id);
        iconJem.MakePixelPerfect();
    }
    void UpdateForBringIn_Tags() {
        goTagAds.SetActive(data.IsAds());
        // The two tags are set independently, so an offer can show both or neither.
        goTagHot.SetActive(data.IsHot());
    }
}
