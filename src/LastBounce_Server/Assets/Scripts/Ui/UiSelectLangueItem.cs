/*
 * Represents one entry in the language list: the language it stands for, and a "selected" child
 * that is shown only while that language is current. Clicking the entry forwards it to
 * UiSelectLangue.
 */
using UnityEngine;

public class UiSelectLangueItem : MonoBehaviour
{
    public SystemLanguage languge;
    public GameObject selected;

    private void Reset()
    {
        // Unity calls Reset when the component is added or reset in the editor. It links the child
        // named "selected" only when nothing is assigned yet.
        if(selected == null)
            selected = transform.Find("selected").gameObject;
    }

    public void UpdateDisplay()
    {
        if(LocalLanguage.currentLanguage == languge)
        {
            selected.SetActive(true);
        }
        else
        {
            selected.SetActive(false);
        }
    }

    public void BtnClick()
    {
        // Needs the UiSelectLangue singleton to exist; selection logic lives there.
        UiSelectLangue.ins.SelectItem(this);
    }
}
