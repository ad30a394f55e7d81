/*
 * Shows one mission's goal, value label, and fill bar, and reacts to progress. Update_First sets
 * the initial look and records m_state as SUCCESS or PLAY. Start_Checking subscribes to
 * onChangedValue only when the mission has not yet succeeded. Each change updates the fill and the
 * value text. On success, the item unsubscribes and plays Complete, so the clip runs once per
 * subscription.
 */
using UnityEngine;

public class UiStageChallengeSimpleItem : MonoBehaviour {
    public StageChallengeMission m_mission;
    public UILabel m_lbDesc;
    public UILabel m_lbValue;
    public UISprite m_stBalck;
    public GameObject m_check;
    public AnimatedAlpha m_alphaCheck;

    public State m_state;
    /// <summary>
    /// This tracks whether OnChangedValue is attached, keeping at most one subscription.
    /// </summary>
    bool m_startEvent;

    /// <summary>
    /// This is separate from m_state; it records whether the value label already has its success
    /// color, so Update_Value switches the color only once.
    /// </summary>
    State m_stateValue;

    public PAnimRoot m_animRoot;

    internal void SetMission(StageChallengeMission _mission) {
        m_mission = _mission;
    }

    internal void Update_First() {
        m_animRoot.Initlize();
        m_state = State.NULL;
        Update_Ment();
        Update_Value_First();

        if (m_mission.IsSucces()) {
            m_alphaCheck.alpha = 1;
            m_check.SetActive(true);
            // A succeeded mission shows a full bar whatever GetPersent returns; otherwise the bar
            // takes GetPersent as its fill.
            m_stBalck.fillAmount = 1;
            m_state = State.SUCCESS;
        }
        else {
            m_check.SetActive(false);
            m_stBalck.fillAmount = m_mission.GetPersent();
            m_state = State.PLAY;
        }
    }

    void Add_Event() {
        if (m_startEvent == false) {
            m_startEvent = true;
            m_mission.onChangedValue += OnChangedValue;
        }
    }
    void Rev_Event() {
        if (m_startEvent == true) {
            m_startEvent = false;
            m_mission.onChangedValue -= OnChangedValue;
        }
    }
    void Update_Ment() {
        m_lbDesc.text = GameDesc.StageChallenge_Goal(m_mission.code);
    }

    void Update_Value_First() {
        m_lbValue.text = GameDesc.StageChallenge_Value(m_mission.code, m_mission.current_value, m_mission.value);
        if (m_mission.IsSucces()) {
            m_lbValue.color = PUtil.MakeColorFromHex("29CD20");
            m_stateValue = State.SUCCESS;
        }
        else {
            m_lbValue.color = PUtil.MakeColorFromHex("F35051");
            m_stateValue = State.PLAY;
        }
    }
    void Update_Value() {
        // Later updates use MsgFixed.N_N, not GameDesc.StageChallenge_Value as at first display.
        m_lbValue.text = string.Format(MsgFixed.N_N, m_mission.current_value, m_mission.value);
        if (m_stateValue == State.PLAY) {
            if (m_mission.IsSucces()) {
                m_lbValue.color = PUtil.MakeColorFromHex("29CD20");
                m_stateValue = State.SUCCESS;
            }
        }
    }

    internal void Start_Checking() {
        if (m_state == State.SUCCESS) {
            //이미 달성 되었으므로 체크 하지 않는다.
            return;
        }
        Add_Event();
    }

    void OnChangedValue() {
        m_stBalck.fillAmount = m_mission.GetPersent();
        Update_Value();
        // Unsubscribing on success stops further updates and keeps Complete from replaying on
        // later value changes.
        if (m_mission.IsSucces()) {
            Rev_Event();
            Anim_Complete();
        }
    }

    public void Anim_Complete() {
        m_animRoot.Play("Complete");
    }
}
