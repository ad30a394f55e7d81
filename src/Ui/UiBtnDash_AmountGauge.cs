/*
 * Sets the dash gauge sprite's fill from the player info: a full bar when isMaxDash is set,
 * otherwise gaugeDash. Initzlie and Changed both use this rule.
 */
using UnityEngine;

public class UiBtnDash_AmountGauge : MonoBehaviour {

    public UISprite mGauge;

    internal void Changed(GamePlayerInfo info) {
        if ( info.isMaxDash) {
            mGauge.fillAmount = 1;
        } else {
            mGauge.fillAmount = info.gaugeDash;
        }
    }
    internal void Initzlie( GamePlayerInfo info) {

        if ( info.isMaxDash) {
            mGauge.fillAmount = 1;
        } else {
            mGauge.fillAmount = info.gaugeDash;
        }
    }
}
