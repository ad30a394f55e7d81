/*
 * One shop menu button. Initlize finds its PAnimRoot, and UpdateForBringIn plays the selected or
 * unselected starting clip by comparing against UiShop.ins.selectedMenu. A click asks UiShop.ins
 * to change to this item, and Select and UnSelect play the transition clips.
 */
using UnityEngine;

public class UiShop_Menu_Item : MonoBehaviour {
    public eShopMenu shopMenu;
    PAnimRoot mAnimRoot;
    public void Initlize() {
        // Passing true includes inactive children. Initlize must run before any Play call, because
        // mAnimRoot is unset until then.
        mAnimRoot = GetComponentInChildren<PAnimRoot>(true);
        mAnimRoot.Initlize();
    }

    public void UpdateForBringIn() {
        if (UiShop.ins.selectedMenu == shopMenu) {
            mAnimRoot.Play("Init_Selected");
        }
        else {
            mAnimRoot.Play("Init_UnSelected");
        }
    }

    public void BtnClick() {
        UiShop.ins.ChangeMenu(this);
    }

    public void Select() {
        mAnimRoot.Play("Selected");
    }

    public void UnSelect() {
        mAnimRoot.Play("UnSelected");
    }
}
