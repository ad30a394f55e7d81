/*
 * Holds the stage challenge missions offered for the selected stage and the one the player chose.
 * SetMissionForSelect fills the offer list, Get_MissionForSelect reads it by position, and
 * SetMission stores the choice. Start_Checking and Get_Collected_Reward then use that choice. The
 * static ins points at the live component between Awake and OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class StageChallenge : MonoBehaviour
{
    public static StageChallenge ins { get;private set;}

    Dictionary<int, StageChallengeMission> m_mission_forSelect = new Dictionary<int, StageChallengeMission>();
    StageChallengeMission m_current_mission;

    void Awake() {
        ins = this;
    }
    void OnDestroy() {
        if (ins == this) {
            ins = null;
        }
    }



    public void SetMission( StageChallengeMission _mission) {
        m_current_mission = _mission;
    }


    /// <summary>
    /// Tutorial stages offer the chart's tutorial missions as listed. Other stages draw random ids
    /// until three are picked whose ids, codes and difficulties all differ. The loop finishes only
    /// if the chart holds three such ids, and every id from 1 to LAST_ID must be in dicData.
    /// </summary>
    internal void SetMissionForSelect() {

        List<int> selectedIndex = new List<int>();
        List<int> selectedCode = new List<int>();
        List<int> selectedDifficult = new List<int>();

        int _chapter = LocalPlayer.ins.selectedChapter;
        int _stage = LocalPlayer.ins.selectedStage;

        bool isTutorialStage = TutorialSystem.IsTutorialStage(_chapter, _stage);
        Chart_StageChallenge_Data d = null;

        if (isTutorialStage) {
            var list =  Chart_StageChallenge.GetTutorialMission();
            for (int i = 0; i < list.Count; i++) {
                selectedIndex.Add(list[i].id);
            }
        } else {

            while (selectedIndex.Count < 3) {

                // Integer Random.Range excludes its upper bound, hence the + 1 so that LAST_ID
                // itself can be drawn.
                int _selectedIndex = UnityEngine.Random.Range(1, Chart_StageChallenge.LAST_ID + 1);

                d = Chart_StageChallenge.dicData[_selectedIndex];
                int _code = d.code;

                if (!selectedDifficult.Contains(d.difficulty)) {
                    if (!selectedCode.Contains(_code)) {
                        if (!selectedIndex.Contains(_selectedIndex)) {
                            selectedDifficult.Add(d.difficulty);
                            selectedCode.Add(_code);
                            selectedIndex.Add(_selectedIndex);
                        }
                    }
                }
            }
        }







        // A new dictionary replaces any earlier offers, and each mission starts with zero
        // progress.
        m_mission_forSelect = new Dictionary<int, StageChallengeMission>();
        for (int i = 0; i < selectedIndex.Count; i++) {
            StageChallengeMission mission = new StageChallengeMission();
            mission.SetId(selectedIndex[i]);
            mission.current_value = 0;

            m_mission_forSelect.Add(mission.id, mission);
        }
    }

    public StageChallengeMission Get_Mission_Current() {
        return m_current_mission;
    }

    /// <summary>
    /// Walks the dictionary in its enumeration order to the given position; an out-of-range index
    /// returns null.
    /// </summary>
    internal StageChallengeMission Get_MissionForSelect( int _index) {
        int idx = 0;
        foreach(var kv in m_mission_forSelect) {
            if (idx == _index)
                return kv.Value;
            idx++;
        }
        return null;
    }
    internal int Get_MissionForSelect_Count() {
        return m_mission_forSelect.Count;
    }

    /// <summary>
    /// Pays the chart's coin reward for the chosen mission only if it succeeded; no mission or a
    /// failed one gives 0.
    /// </summary>
    public int Get_Collected_Reward() {

        if (m_current_mission == null) return 0;

        if (m_current_mission.IsSucces()) {
            return Chart_StageChallenge.dicData[m_current_mission.id].reward_coin;
        }
        return 0;
    }




    /// <summary>
    /// Needs a mission set through SetMission first.
    /// </summary>
    internal void Start_Checking() {
        m_current_mission.Start_Checking();
    }
}
