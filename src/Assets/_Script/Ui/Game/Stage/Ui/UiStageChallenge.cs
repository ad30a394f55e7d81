/*
 * A popup that lists the challenge missions offered for the stage and lets the player pick one.
 * Before each bring-in it clones a hidden template once per StageChallenge mission-for-select,
 * fills each clone, and repositions the grid. Choosing an item hands its mission to
 * StageChallenge, starts checking, and dismisses the popup. The back key instead shows a notice
 * asking for a choice. A next-stage area switches between a normal background and an unlock view
 * that shows a clear point.
 */
using UnityEngine;

public class UiStageChallenge : UiPopup5 {
    public static UiStageChallenge ins { get; private set; }
    public GameObject m_resItem;
    public UIGrid m_grid;
    public UILabel lbNextStage_Desc;
    public UILabel lbNextStage_ClearPoint;
    public GameObject go_bg_for_normal;
    public GameObject go_bg_for_NextOpen;
    public GameObject go_clear_condition;

    [Header("-번역")]
    public UILabel m_lng_title_challenge;

    /// <summary>
    /// ins is set after base setup. On_Destroy clears it only while it still points here, so a
    /// newer instance keeps its reference.
    /// </summary>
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


    public bool IsActive() {
        return gameObject.activeSelf;
    }

    #region Bring In/Out---------------------------
    protected override void On_BringInBefore() {
        base.On_BringInBefore();
        UpdateDisplay();
    }
    private void UpdateDisplay() {
        Update_Lng();

        // The template is moved out of the grid and disabled, so only the activated clones become
        // grid children.
        m_resItem.transform.SetParent(transform);
        m_resItem.gameObject.SetActive(false);
        // With a count of 0, no items are created and the grid is repositioned empty.
        int count = StageChallenge.ins.Get_MissionForSelect_Count();

        for (int i = 0; i < count; i++) {
            GameObject go = Instantiate(m_resItem, m_grid.transform);
            go.SetActive(true);
            UiStageChallengeItem item = go.GetComponent<UiStageChallengeItem>();
            item.SetMission(StageChallenge.ins.Get_MissionForSelect(i));
            item.UpdateNameByMission();
            item.UpdateDisplay();
        }
        m_grid.Reposition();
        // Here the popup always opens with the unlock view hidden.
        Update_NextOpen_Hide();
    }

    /// <summary>
    /// The unlock view is shown only in Stage mode, when a next stage exists, the current clear
    /// point is not -1, and the next stage is still locked; every other path hides it. Example: a
    /// next stage that is locked with clear point 500 runs Show, which displays 500 formatted by
    /// PUtil.ToMoney.
    /// </summary>
    void Update_NextOpen() {
        if (GameManager.gameMode == eModeList.Stage) {
            int currentChapter = LocalPlayer.ins.selectedChapter;
            int currentStage = LocalPlayer.ins.selectedStage;
            if (GameUtil.HasNextStage(currentChapter, currentStage)) {
                int nexChapter = currentChapter;
                int nextStage = currentStage;
                // Copies are passed by ref, so the player's selected chapter and stage stay
                // unchanged.
                GameUtil.FillNextCahpterStage(ref nexChapter, ref nextStage);
                // The clear point is read for the current stage, not the next one; a value of -1
                // hides the view.
                int clearPoingReward = Chart_Stage.GetClearPoint(currentChapter, currentStage);
                if (clearPoingReward == -1) {
                    Update_NextOpen_Hide();
                }
                else {
                    if (LocalPlayer.ins.inven_chapter_stage.IsUnLock(nexChapter, nextStage) == false) {
                        //언락 되지 않았을때.
                        Update_NextOpen_Show();
                    }
                    else {
                        //이미 언락 되어있으로
                        Update_NextOpen_Hide();
                    }
                }
            }
            else {
                //다음 스테이지가 없으므로 
                Update_NextOpen_Hide();
            }
        }
        else {
            //Stage가 아니므로.
            Update_NextOpen_Hide();
        }
    }

    void Update_NextOpen_Show() {
        go_bg_for_normal.SetActive(false);
        go_bg_for_NextOpen.SetActive(true);
        go_clear_condition.SetActive(true);
        lbNextStage_Desc.text = Msg.NextStage_Unlock_Desc;
        int chapter = LocalPlayer.ins.selectedChapter;
        int stage = LocalPlayer.ins.selectedStage;
        // This reads the same current-stage clear point that Update_NextOpen checked.
        int clearPoint = Chart_Stage.GetClearPoint(chapter, stage);
        lbNextStage_ClearPoint.text = PUtil.ToMoney(clearPoint);
    }

    void Update_NextOpen_Hide() {
        go_bg_for_normal.SetActive(true);
        go_bg_for_NextOpen.SetActive(false);
        go_clear_condition.SetActive(false);
    }
    #endregion

    #region Event -----------------------------------
    internal void Select(UiStageChallengeItem _uiStageChallengeItem) {
        // The mission must be set before Start_Checking runs, and the popup closes only
        // afterwards.
        StageChallenge.ins.SetMission(_uiStageChallengeItem.GetMission());
        StageChallenge.ins.Start_Checking();
        In_DissMiss();
    }

    protected override void On_BackKeyToDissMiss() {
        base.On_BackKeyToDissMiss();
        // After base handling, a notice with a single Yes button asks the player to pick a
        // challenge.
        UiAsk.Ins.In_BringIn_Message(Msg.Notice, Msg.CHALLENGE_PLEASE_SELECT, AskType.Yes);
    }
    #endregion

    private void Update_Lng() {
        m_lng_title_challenge.text = Msg.CHALLENGE_GOAL;
    }
}
