/*
 * One row of the challenge selection list. SetMission stores a mission and looks up its chart
 * entry by id. UpdateDisplay shows the reward coins and goal progress, and the select button
 * reports this row back to UiStageChallenge.ins.
 */
using UnityEngine;

public class UiStageChallengeItem : MonoBehaviour {
    public StageChallengeMission m_mission;
    public Chart_StageChallenge_Data m_chart;
    public UILabel m_lbDesc;
    public UILabel m_lbReward;

    [Header("-번역")]
    public UILabel m_lng_btn_challenge;

    #region BringInOut
    internal void SetMission(StageChallengeMission _mission) {
        m_mission = _mission;
        // The chart entry is looked up by mission id; UpdateDisplay repeats the same lookup before
        // reading it.
        m_chart = Chart_StageChallenge.dicData[m_mission.id];
    }

    internal void UpdateDisplay() {
        Update_Lng();
        m_chart = Chart_StageChallenge.dicData[m_mission.id];
        m_lbReward.text = PUtil.ToMoney(m_chart.reward_coin);
        // The goal text combines the chart code, the mission's current value, and the chart's
        // target value.
        m_lbDesc.text = GameDesc.StageChallenge_GoalValue(m_chart.code, m_mission.current_value, m_chart.value);
    }
    #endregion

    internal StageChallengeMission GetMission() {
        return m_mission;
    }

    #region UI EVENT
    public void Btn_Select() {
        UiStageChallenge.ins.Select(this);
    }
    #endregion

    #region Call By Event
    internal void UpdateNameByMission() {
        // The object is named by difficulty with at least two digits, e.g. 3 becomes "03", so name
        // order follows numeric order up to 99.
        name = m_chart.difficulty.ToString("00");
    }
    #endregion

    private void Update_Lng() {
        m_lng_btn_challenge.text = Msg.CHALLENGE;
    }
}
