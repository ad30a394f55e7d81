/*
 * Generic button whose BtnClick acts on the configured BtnType. Two types open GLink pages at a
 * fixed widget position, Gacha shows a notice dialog, Setting pauses the game, and the other types
 * do nothing.
 */
using UnityEngine;

public class UiBtn : MonoBehaviour {

    public BtnType BtnType;

    public void BtnClick() {
        ClickBtn();
    }

    void ClickBtn() {

        switch (BtnType) {
        case BtnType.NaverCafe:
            GLink.sharedInstance().setWidgetStartPosition(false, 60);
            GLink.sharedInstance().executeHome();
            break;
        case BtnType.Gacha:
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, "미구현 입니다", AskType.Yes, null);
            break;
        case BtnType.Ranking:
            break;
        case BtnType.Setting:
            // The pause only happens while the current scene is the game scene, so Setting does
            // nothing anywhere else.
            if (GameInfo.CurrentScene == SceneName.Game) {
                GameManager.Ins.PauseGame();
            }
            break;
        case BtnType.Notice:
            GLink.sharedInstance().setWidgetStartPosition(false, 60);
            GLink.sharedInstance().executeMenu(522);
            break;
        case BtnType.DailyReward:
            break;
        default:
            break;
        }
    }
}
