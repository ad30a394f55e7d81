// Plain stand-in for in-app purchase (Unity IAP's Purchaser over the store's billing): it initialises, gives the
// price of each product of Chart_Shop_Jem, and answers every
// purchase unpaid (failed). Only a test's own call (SetNextPurchasePaid) makes the next purchase succeed.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class Purchaser : MonoBehaviour
{
    public static Purchaser ins { get; private set; }

    Dictionary<string, string> m_prices;    // market_id -> price
    static string m_paidReceipt;            // set by a test's own call only

    public static void Ready()
    {
        if (ins == null)
        {
            var go = new GameObject("Purchaser");
            DontDestroyOnLoad(go);
            ins = go.AddComponent<Purchaser>();
        }
    }

    public void Initlize(Action<PResult> _onFinish)
    {
        m_prices = new Dictionary<string, string>();
        Chart_Shop_Jem.Load();
        foreach (var d in Chart_Shop_Jem.dicData.Values)
            if (!string.IsNullOrEmpty(d.market_id)) m_prices[d.market_id] = d.price.ToString();
        var r = new PResult();
        r.SetSuccess();
        _onFinish(r);
    }

    /// The store's price of the product, as sent to the server (null if the store has no such product).
    public string GetPrice(string _productId)
    {
        string price;
        return m_prices != null && m_prices.TryGetValue(_productId, out price) ? price : null;
    }

    public string GetLocalizedPriceString(string _productId)
    {
        string price = GetPrice(_productId);
        decimal value;
        if (decimal.TryParse(price, NumberStyles.Number, CultureInfo.InvariantCulture, out value))
            return "₩" + value.ToString("N0", CultureInfo.InvariantCulture);
        return price ?? "";
    }

    /// Buys the product: unpaid (failed) unless a test has set the next purchase paid; a paid one carries its receipt.
    public void BuyProductID(string _productId, Action<PResult> _onFinish)
    {
        var r = new PResult();
        if (m_prices == null)
            r.SetFail(ResultType.Fail, Msg.ERR_PURCHASE_NOT_INITLIZE);
        else if (GetPrice(_productId) == null)
            r.SetFail(ResultType.Fail, Msg.ERR_PURCHASE_NOT_PRODUCT);
        else if (m_paidReceipt == null)
            r.SetFail(ResultType.Fail, Msg.ERR_PURCHASE_FAIL);
        else
            r.SetSuccess(0, m_paidReceipt);
        m_paidReceipt = null;
        _onFinish(r);
    }

    /// For a test's own call only: the next purchase is paid, with this receipt.
    public static void SetNextPurchasePaid(string _receipt)
    {
        m_paidReceipt = _receipt;
    }
}
