/*
 * Plain message content of the ask popup: Setting caches title, text and button type, and
 * UpdateDisplay, run by UiAsk before bring-in, shows the panel, writes the labels and applies that
 * button type with buttons at the inner position.
 */
using UnityEngine;
using static GameInfo;

public class UiAsk_Message : MonoBehaviour
{
    public UiAsk uiAsk;

    public GameObject[] activeObjects;

    public UILabel lbMessage;
    public UILabel lbTitle;
    private string mTitle;
    private string mMessage;
    private AskType mAskType;

    void Active(bool _b)
    {
        for (int i = 0; i < activeObjects.Length; i++)
        {
            activeObjects[i].SetActive(_b);
        }
    }

    public void InActive()
    {
        Active(false);
    }

    public void Setting(string _title, string _message, AskType _askType)
    {
        mTitle = _title;
        mMessage = _message;
        mAskType = _askType;
    }

    public void UpdateDisplay()
    {
        Active(true);
        lbTitle.text = mTitle;
        lbMessage.text = mMessage;
        uiAsk.SetAskType(mAskType);
        uiAsk.SetButtonPosition_BottomInner();
    }
}
