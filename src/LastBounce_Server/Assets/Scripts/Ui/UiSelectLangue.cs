/*
 * Provides the language selection popup. Initlize collects the child UiSelectLangueItem entries
 * and refreshes their highlights, and each opening refreshes them again. Picking a different
 * language stores it in LocalLanguage, raises the super blind and reloads the Title scene.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class UiSelectLangue : UiPopup3
{
    public static UiSelectLangue ins { get; private set; }

    #region ----- variable -----
    private List<UiSelectLangueItem> mAllItem;
    #endregion

    #region ----- method protected -----
    protected override void On_Awake()
    {
        base.On_Awake();
        ins = this;
	}

	protected override void On_Destroy()
	{
		base.On_Destroy();

        if(ins == this)
            ins = null;
	}

	protected override void On_BringInBefore()
    {
        base.On_BringInBefore();

        UpdateDisplay();
    }
    #endregion

    public void Initlize()
    {
        // Must run before the first opening, because On_BringInBefore calls UpdateDisplay, which
        // walks this list.
        mAllItem = new List<UiSelectLangueItem>(transform.GetComponentsInChildren<UiSelectLangueItem>(true));
        UpdateDisplay();
    }

    private void UpdateDisplay()
    {
        // Each item highlights itself when its language equals the current one, so exactly the
        // items for the current language are marked.
        foreach (var item in mAllItem) {
            item.UpdateDisplay();
        }
    }

    public void SelectItem(UiSelectLangueItem _item)
    {
        // Choosing the language already in use returns before the scene reload.
        if (LocalLanguage.currentLanguage == _item.languge)
        {
            // 이미 같은 언어를 고른 경우
            return;
        }


        // The language is stored first, so the highlights updated next and the Title scene loaded
        // after both see the new value.
        LocalLanguage.currentLanguage = _item.languge;
        UpdateDisplay();


        // set language
        PUiSuperBlind.ins.BringIn(gameObject);
        // Reloads from the Title scene, so the newly chosen language is applied from there. The
        // blind raised above covers the screen until the load takes over.
        SceneManager.LoadScene("Title");
    }
}
