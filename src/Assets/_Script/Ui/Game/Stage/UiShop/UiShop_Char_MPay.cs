/*
 * Same build-once card page as the gem version. It clones the template for each chart character
 * that matches the category, where MPay keeps non-gem characters, Gem keeps gem ones, and other
 * values keep none. It keys cards by id, repositions the grid, destroys the template, and ends
 * hidden. BringIn activates the page and refreshes every card.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiShop_Char_MPay : MonoBehaviour {
    Dictionary<int, UiShop_Char_Item> mDicItems = new Dictionary<int, UiShop_Char_Item>();
    bool mInilized;
    public GameObject resItem;
    public UIGrid uiGrid;

    internal void Initlize(eItemCategory _category) {
        if (!mInilized) {
            mInilized = true;
            resItem.SetActive(true);
            foreach (KeyValuePair<int, Chart_Character_Data> item in Chart_Character.dicData) {
                // Example: with MPay, a character whose IsJemCharacter is true fails both clauses
                // and is skipped.
                if (!((_category == eItemCategory.Gem && item.Value.IsJemCharacter())
                    || (_category == eItemCategory.MPay && !item.Value.IsJemCharacter())))
                    continue;

                GameObject goItem = Instantiate(resItem, uiGrid.transform);
                UiShop_Char_Item item_it = goItem.GetComponent<UiShop_Char_Item>();
                item_it.Initlize();
                item_it.SetInfo(item.Value);
                item_it.ResetGameObjectNameForSort();
                // Dictionary.Add throws if two chart entries share an id.
                mDicItems.Add(item.Value.id, item_it);
            }
            uiGrid.Reposition();
            // Destroying the template is why a second build is blocked by mInilized.
            Destroy(resItem);
        }
        gameObject.SetActive(false);
    }

    internal void UpdateDisplay() {
        foreach (KeyValuePair<int, UiShop_Char_Item> item in mDicItems) {
            item.Value.UpdateDisplay();
        }
    }
    internal void BringIn() {
        gameObject.SetActive(true);
        UpdateDisplay();
    }
    internal void DissMiss() {
        gameObject.SetActive(false);
    }


}
