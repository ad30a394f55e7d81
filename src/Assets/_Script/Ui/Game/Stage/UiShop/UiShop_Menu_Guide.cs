/*
 * Moves a highlight marker to the selected shop menu button. SetFirst jumps the marker to the
 * button's local position and is used on bring-in, while ChangeMenu tweens it there. Initlize must
 * run first, since both look buttons up through the stored UiShop.
 */
using DG.Tweening;
using UnityEngine;

public class UiShop_Menu_Guide : MonoBehaviour {
    UiShop mUiShop;
    public Transform target;
    DG.Tweening.Tweener mTwn;
    #region BringIn-------------------------
    public void Initlize(UiShop _uiShop) {
        mUiShop = _uiShop;
    }
    internal void SetFirst(eShopMenu _menu) {
        UiShop_Menu_Item item = mUiShop.GetItem(_menu);
        target.localPosition = item.transform.localPosition;
    }
    internal void UpdateForBringIn() {
        SetFirst(mUiShop.selectedMenu);
    }
    #endregion

    #region Event
    internal void ChangeMenu(eShopMenu _menu) {
        UiShop_Menu_Item item = mUiShop.GetItem(_menu);
        MoveTween(item.transform.localPosition);
    }

    void MoveTween(Vector3 _localPos) {
        // The running tween is killed first, so quick menu changes do not leave two moves fighting
        // over the marker.
        PUtil.KillTween(ref mTwn);

        // The move takes 0.3 seconds with OutBack easing, and SetUpdate(true) runs it on unscaled
        // time, so it still moves when timeScale is 0.
        mTwn = target.DOLocalMove(_localPos, 0.3f)
                        .SetEase(Ease.OutBack)
                        .SetUpdate(true);

    }
    #endregion
}
