/*
 * Counts active popups globally. Each instance adds one to a static count while enabled and
 * removes one when disabled or destroyed, and anyPopupActive is true while the count is above
 * zero.
 */
using UnityEngine;

/// <summary>
/// 이라는 글로벌한 개체가 어디가 켜져 있는지 파악.
/// </summary>
public class PPopupSystem : MonoBehaviour {
    static int mPopupCount;

    bool pActivePopup = false;
    bool mActivePopup { //프로퍼티
        set {
            // The early return on an unchanged value keeps OnDisable followed by OnDestroy from
            // decrementing twice.
            if (pActivePopup == value) {
                return;
            }

            pActivePopup = value;
            if(pActivePopup) {
                mPopupCount ++;
                return;
            }
            mPopupCount --;
        }
    }

    /// <return>활성화된 팝업들의 갯수</return>
    public static int popupCount {
        get {
            return mPopupCount;
        }
    }
    /// <return>current activated popup exist</return>
    public static bool anyPopupActive {
        get {
            if(mPopupCount > 0) {
                return true;
            }
            return false;
        }
    }

    void OnEnable() {
        mActivePopup = true;
    }

    void OnDisable() {
        mActivePopup = false;
    }

    void OnDestroy () {
        mActivePopup = false;
    }
}
