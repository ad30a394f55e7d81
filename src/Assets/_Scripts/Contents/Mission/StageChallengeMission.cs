/*
 * Tracks progress on one stage challenge mission. SetId loads the mission code and target value
 * from Chart_StageChallenge. Start_Checking resets progress and subscribes one handler, chosen by
 * code, to a play or game event. Each handler updates current_value and then raises
 * onChangedValue. IsSucces and GetPersent compare that progress with value, so SetId has to run
 * before the other calls.
 */
using System;
using UnityEngine;

public class StageChallengeMission
{
    public int id = 0;
    public int code = 0;
    public int value = 0;
    /// <summary>
    /// Starts as an empty lambda, so handlers can raise it without a null check even when no
    /// listener is attached.
    /// </summary>
    public event Action onChangedValue = () => { };
    public int current_value = 0;

    public void SetId(int _id)
    {
        id = _id;
        // Both fields are read from the chart entry for this id and drive the switches in
        // Start_Checking and IsSucces.
        code = Chart_StageChallenge.dicData[id].code;
        value = Chart_StageChallenge.dicData[id].value;
    }

    public void Start_Checking()
    {
        current_value = 0;
        switch (code)
        {
            case 1: //해당 스테이지에서 Perfect 300개 획득
                PlayManager.GetInstance(PlayerType.Local).onJudged += OnJudged_Perfect;
                break;
            case 2: //해당 스테이지에서 Perfect, Good 500개 획득
                PlayManager.GetInstance(PlayerType.Local).onJudged += OnJudged_Good_Perfect;
                break;
            case 3://해당 스테이지에서 100콤보
                PlayManager.GetInstance(PlayerType.Local).onJudged += OnJudged_MaxCombo;
                break;
            case 4: //해당 스테이지에서 500회 돌진
                PlayManager.GetInstance(PlayerType.Local).onDashStart += OnDashStart;
                break;
            case 5: //해당 스테이지에서 코인 200개 획득
                GameEvent.ins.onChagedCatchCount += OnChangedCatchCount;
                break;
            case 6: //해당 스테이지에서 모든 도미노 쓰러뜨리기
                // This mission counts a single qualifying game end, so the chart value is replaced
                // with 1.
                value = 1;
                PlayManager.GetInstance(PlayerType.Local).onGameEnd += OnCheck_AllCombo;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The reported catch count is taken as the new total rather than added to it.
    /// </summary>
    void OnChangedCatchCount(int _coin)
    {
        current_value = _coin;
        onChangedValue();
    }
    void OnJudged_Perfect(HitJudgeType _judge, DominoStick _stick)
    {
        if (_judge != HitJudgeType.Perfect)
            return;
        current_value++;
        onChangedValue();
    }

    /// <summary>
    /// Counts only when the game ends without a time-over and with zero bad and zero miss
    /// judgements.
    /// </summary>
    void OnCheck_AllCombo(PlayManager _pm)
    {
        if (false == _pm.isTimeOver && 0 == _pm.playerInfo.judgeData.bad && 0 == _pm.playerInfo.judgeData.miss)
        {
            current_value++;
            onChangedValue();
        }
    }

    void OnJudged_Good_Perfect(HitJudgeType _judge, DominoStick _stick)
    {
        if (_judge != HitJudgeType.Perfect && _judge != HitJudgeType.Good)
            return;
        current_value++;
        onChangedValue();
    }

    /// <summary>
    /// Unlike the other counters, this copies the local player's max combo instead of incrementing,
    /// so progress equals the best combo recorded so far, for example 100 after a 100-hit chain.
    /// </summary>
    void OnJudged_MaxCombo(HitJudgeType _judge, DominoStick _stick)
    {
        current_value = GamePlayerInfo.localPlayer.judgeData.maxCombo;
        onChangedValue();
    }

    void OnDashStart()
    {
        current_value++;
        onChangedValue();
    }

    /// <summary>
    /// Codes 1 to 6 succeed once current_value is equal to or above value; any other code always
    /// fails.
    /// </summary>
    internal bool IsSucces()
    {
        switch (code)
        {
            case 1: //해당 스테이지에서 Perfect 300개 획득
            case 2: //해당 스테이지에서 Perfect, Good 500개 획득
            case 3://해당 스테이지에서 100콤보
            case 4: //해당 스테이지에서 500회 돌진
            case 5: //해당 스테이지에서 코인 200개 획득
            case 6: //해당 스테이지에서 모든 도미노 쓰러뜨리기
                if (current_value < value)
                    return false;
                break;
            default:
                return false;
        }

        return true;
    }

    /// <summary>
    /// Returns the fraction of the target reached, clamped to 0..1: 150 of 300 gives 0.5, and 450
    /// of 300 gives 1.
    /// </summary>
    internal float GetPersent()
    {
        return Mathf.Clamp01((float)current_value / value);
    }
}
