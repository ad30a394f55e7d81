/*
 * Runs the first tutorial once. Ready creates a single host object, and In_Play starts the Co_Play
 * coroutine only from the FSM's first state. Co_Play freezes life, the heart timer, the dash gauge
 * and the judge, then runs two touch steps. After them it undoes the same four, saves the tutorial
 * step and destroys the host. The FSM gets Out_Play along with PLAY, and Out_Play stops every
 * coroutine.
 */
using System.Collections;
using UnityEngine;

// 첫 튜토리얼 (스테이지 1-1): 터치 도미노 앞에서 멈추고, 터치하는 법을 보여줍니다.
public class Tutorial_1 : MonoBehaviour
{
    public static Tutorial_1 ins { get; private set; }
    FSM m_fsm = new FSM();

    internal static bool HasTutorial()
    {
        // The tutorial is offered only while the saved step is 0 and chapter MAIN stage 1 is
        // selected; CompleteTutorial stores 1, so later plays skip it.
        return LocalPlayer.ins.localDisk.GetTutorialStep() == 0//-->s_tutorial
            && LocalPlayer.ins.IsSelectedStage(StageMode.MAIN, 1);
    }

    internal static void Ready()
    {
        if (ins == null)
        {
            ins = new GameObject("Tutorial_1").AddComponent<Tutorial_1>();
        }
    }

    internal void In_Play()
    {
        // A second call while in PLAY is ignored, so Co_Play never runs twice at once.
        if (m_fsm.currentState == State.READY)
        {
            m_fsm.ChangeState(State.PLAY, Out_Play);
            StartCoroutine(Co_Play());
        }
    }

    private IEnumerator Co_Play()
    {
        // Locked before the steps so nothing drains or scores while the game is frozen; these are
        // undone after both steps.
        PlayManager.GetInstance(PlayerType.Local).lockLife.Lock();
        PlayManager.GetInstance(PlayerType.Local).heartTimer.Pause(); // Mark Hp
        GamePlayerInfo.localPlayer.lockDashGauge.Lock();
        DominoPlayJudge.Ins.Pause();

        yield return Co_TouchStick(Msg.TUTOA_1);
        yield return Co_TouchStick(Msg.TUTOA_2);

        PlayManager.GetInstance(PlayerType.Local).heartTimer.Resume(); // Mark Hp
        PlayManager.GetInstance(PlayerType.Local).lockLife.UnLock();
        GamePlayerInfo.localPlayer.lockDashGauge.UnLock();
        DominoPlayJudge.Ins.Resume();

        CompleteTutorial();
        Destroy(gameObject);
    }

    // 다음 도미노가 터치 도미노이고 곧 닿을 때 멈추고, 터치하면 그 도미노를 Perfect 로 칩니다.
    private IEnumerator Co_TouchStick(string _message)
    {
        DominoStick _stick = null;
        while (true)
        {
            // Yields first, so the check runs once a frame; it stops when the next stick is
            // touchable and at most 0.3 remains on the hit line.
            yield return null;
            var _last = GamePlayerInfo.localPlayer.lastPlayObject;
            var _next = _last.DominoPack.NextPack_Stick;
            if (_next != null && _next.IsTouchAble && _last.RemainDistToNextObject <= 0.3f)
            {
                _stick = _next;
                break;
            }
        }

        UiGameBlind.ins.In_BringIn(this);
        // Speed 0 freezes game time, which is why every wait below is WaitForSecondsRealtime; a
        // scaled wait would never end.
        PGameSpeed.ins.GetTimeScaler(this).SetSpeed(0);
        var _target_position = _stick.GetViewPosition();
        var _targetArrowPos = _target_position + new Vector3(0, 2f);
        UiTutoFocus.ins.In_BringIn(_target_position, 900f);
        yield return new WaitForSecondsRealtime(0.5f);
        UiTutoMessage.ins.In_BringIn(_message);
        UiTutoArrow.ins.In_BringIn(_targetArrowPos);
        yield return new WaitForSecondsRealtime(0.3f);
        UiTutoTouch.ins.In_BringIn(new Vector3(-182, -212), false);
        UiTutoInput.ins.Start_Check_Touch();
        yield return new WaitUntil(() => { return UiTutoInput.ins.IsTouched(); });
        UiTutoInput.ins.Hide();
        UiTutoMessage.ins.In_DissMiss();
        UiTutoArrow.ins.In_DissMiss();
        UiTutoTouch.ins.In_DissMiss();
        UiTutoFocus.ins.In_DissMiss();
        yield return new WaitForSecondsRealtime(0.3f);
        PGameSpeed.ins.RemoveTimeAdjuster(this);
        UiGameBlind.ins.In_DissMiss(this);

        // The stick is judged and pressed only after the speed adjuster is removed, so it falls at
        // normal speed.
        DominoPlayJudge.Ins.TutoTouch(_stick);
        _stick.Touched_ByPress();
    }

    private void CompleteTutorial()
    {
        LocalPlayer.ins.localDisk.SetTutorialStep(1, LocalPlayer.ins.userCode);//<--s_tutorial
    }

    private void Out_Play()
    {
        StopAllCoroutines();
    }
}
