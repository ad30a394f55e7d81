/*
 * Bottom menu bar that highlights one child UiBottomMenuItem at a time. Initlize must run first:
 * it puts the child items into a dictionary keyed by their menu State and sets the translated
 * labels. Clicks go out through SelectItem to MainScene, and the highlight changes only when
 * ChangeMenu is called with a State.
 */
using UnityEngine;

public class UiBottomMene : MonoBehaviour {
    public static UiBottomMene ins { get; private set; }
    public UiBottomMenuItem selectedItem;

    [Header("-번역")]
    public UILabel m_lbShop;
    public UILabel m_lbGacha;
    public UILabel m_lbRanking;
    public UILabel m_lbDogam;
    public UILabel m_lbNotice;
    public UILabel m_lbOption;

    private void Awake() {
        ins = this;
    }
    private void OnDestroy() {
        if(ins == this) {
            ins = null;
        }
    }

    /// <summary>
    /// Passes the clicked item's menu type on to MainScene and does not change the highlight
    /// itself.
    /// </summary>
    internal void SelectItem(UiBottomMenuItem _item) {
        MainScene.ins.MenuChange2( _item.mainMenuType);
    }

    /// <summary>
    /// A State with no registered item, or a call made before Initlize, unselects the current item
    /// and leaves selectedItem null. Passing the item that is already selected does nothing.
    /// </summary>
    public void ChangeMenu( State _menu) {
        var item = GetItem( _menu);

        if ( selectedItem == item) {
            return;
        }

        if ( selectedItem != null) {
            selectedItem.UnSelect();
        }

        selectedItem = item;
        if ( selectedItem != null) {
            selectedItem.Selected();
        }
    }

    private UiBottomMenuItem GetItem( State _menu) {
        if ( HasItem( _menu)) {
            return mDicAllItem[_menu];
        } else {
            return null;
        }
    }

    private bool HasItem( State _menu) {
        return mDicAllItem.ContainsKey( _menu);
    }

    internal void Initlize() {
        // When two children share a mainMenuType, the one that comes later in hierarchy order
        // replaces the earlier one.
        var items = transform.GetComponentsInChildren<UiBottomMenuItem>();
        for (int i = 0; i < items.Length; i++) {
            if ( mDicAllItem.ContainsKey( items[i].mainMenuType)) {
                mDicAllItem[items[i].mainMenuType] = items[i];
            } else {
                mDicAllItem.Add( items[i].mainMenuType, items[i]);
            }
        }

        Update_Language();
    }

    private void Update_Language() {
        m_lbShop.text = Msg.MAIN_MENU_SHOP;
        m_lbGacha.text = Msg.MAIN_MENU_GACHA;
        m_lbRanking.text = Msg.MAIN_MENU_RANK;
        m_lbDogam.text = Msg.MAIN_MENU_DOGAM;
        m_lbNotice.text = Msg.MAIN_MENU_NOTICE;
        m_lbOption.text = Msg.MAIN_MENU_OPTION;
    }

    System.Collections.Generic.Dictionary<State, UiBottomMenuItem> mDicAllItem 
        = new System.Collections.Generic.Dictionary<State, UiBottomMenuItem>();
}
