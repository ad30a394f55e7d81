/*
 * Stage-purchase content of the ask popup: Setting formats and caches the title, the chapter and
 * stage description and the stage's open cost, and UpdateDisplay, run by UiAsk before bring-in,
 * writes them to the labels and sets yes/no/cancel buttons at the inner position.
 */
using UnityEngine;
using static GameInfo;

public class UiAsk_BuyStage : MonoBehaviour
{
    public UiAsk uiAsk;

    public GameObject[] activeObjects;

    public UILabel lbCost;
    public UILabel lbDesc;
    public UILabel lbTitle;
    private string mTitle;
    private string mDesc;
    private string mCost;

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

    public void Setting(int _chapter, int _stage)
    {
        mTitle = Msg.TITLE_STAGE_BUY;
        mDesc = string.Format(Msg.ASK_BUY_STAGE, _chapter, _stage);
        mCost = PUtil.ToMoney(GameCost.GetStageOpenCost(_chapter, _stage).cost);
    }

    public void UpdateDisplay()
    {
        Active(true);
        lbTitle.text = mTitle;
        lbDesc.text = mDesc;
        lbCost.text = mCost;
        uiAsk.SetAskType(AskType.YesNoCancel);
        uiAsk.SetButtonPosition_BottomInner();
    }
}
