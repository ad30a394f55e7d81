/*
 * A compact popup for the mission already chosen. Before each bring-in it gives its single item
 * the current StageChallenge mission, resets the item's display, and then starts it listening for
 * progress.
 */
using UnityEngine;

public class UiStageChallengeSimple : UiPopup5 {
    public static UiStageChallengeSimple ins { get; private set; }

    public UiStageChallengeSimpleItem m_item;
    protected override void On_Awake() {
        base.On_Awake();
        ins = this;
    }
    protected override void On_Destroy() {
        base.On_Destroy();
        if (ins == this) {
            ins = null;
        }
    }

    protected override void On_BringInBefore() {
        base.On_BringInBefore();
        // Update_First must run before Start_Checking, because it sets the m_state that
        // Start_Checking tests.
        Update_First();
        m_item.Start_Checking();
    }

    private void Update_First() {
        m_item.SetMission(StageChallenge.ins.Get_Mission_Current());
        m_item.Update_First();
    }
}
