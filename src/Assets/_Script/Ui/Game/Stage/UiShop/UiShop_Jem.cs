/*
 * The gem shop page. The first Initlize clones the template for every Chart_Shop_Jem entry, keys
 * the clones by id, repositions the grid, and destroys the template. Every Initlize ends with the
 * page hidden. BringIn activates the page and calls UpdateForBringIn on each item.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiShop_Jem : MonoBehaviour {
    Dictionary<int, UiShop_Jem_Item> mDicItems = new Dictionary<int, UiShop_Jem_Item>();
    public GameObject resItem;
    public UIGrid uiGrid;
    bool mInilized;

    #region BringInOut---

    internal void Initlize() {
        if (mInilized == false) {
            // The guard is needed because the template no longer exists after the first build.
            mInilized = true;
            resItem.SetActive(true);
            foreach (var item in Chart_Shop_Jem.dicData) {
                GameObject goItem = Instantiate(resItem, uiGrid.transform);
                UiShop_Jem_Item item_it = goItem.GetComponent<UiShop_Jem_Item>();
                item_it.SetInfo(item.Value);
                item_it.ResetGameObjectNameForSort();
                // Dictionary.Add throws if two entries share an id.
                mDicItems.Add(item.Value.id, item_it);
            }
            uiGrid.Reposition();
            Destroy(resItem);
        }
        gameObject.SetActive(false);
    }

    private void UpdateDisplay() {
        foreach (KeyValuePair<int, UiShop_Jem_Item> item in mDicItems) {
            item.Value.UpdateForBringIn();
        }
    }


    internal void BringIn() {
        gameObject.SetActive(true);
        UpdateDisplay();
    }

    internal void DissMiss() {
        gameObject.SetActive(false);
    }
    #endregion
}
