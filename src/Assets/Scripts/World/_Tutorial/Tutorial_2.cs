/*
 * Runs the second tutorial step, teaching the player to hold a press through a stick stream.
 * HasTutorial is true only when the saved step is 1 and main stage 2 is selected; Ready creates
 * one instance on a new GameObject, and In_Play starts the script once, moving the FSM from READY
 * to PLAY. Co_Play locks life, heart timer and dash gauge, waits until a stream-start stick is
 * three packs ahead, pauses judging, then freezes time and shows focus, message, arrow and touch
 * hint. Game speed runs only while the player presses, up to the stream's end stick; afterwards
 * everything is restored, step 2 is saved and the object destroys itself.
 */
using System.Collections;
using UnityEngine;
using static GameInfo;

public class Tutorial_2 : MonoBehaviour
{
    public static Tutorial_2 ins { get; private set; }
    FSM m_fsm = new FSM();

    internal static bool HasTutorial()
    {
        if (LocalPlayer.ins.localDisk.GetTutorialStep() == 1)//-->s_tutorial
        {
            if (LocalPlayer.ins.IsSelectedStage(StageMode.MAIN, 2))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    internal static void Ready()
    {
        if (ins == null)
        {
            ins = new GameObject("Tutorial_2").AddComponent<Tutorial_2>();
        }
    }

    internal void In_Play()
    {
        if (m_fsm.currentState == State.READY)
        {
            // Out_Play, passed along with PLAY, stops all coroutines on this object.
            m_fsm.ChangeState(State.PLAY, Out_Play);
            StartCoroutine(Co_Play());
        }
    }
    private IEnumerator Co_Play()
    {
        PlayManager.GetInstance(PlayerType.Local).lockLife.Lock();
        PlayManager.GetInstance(PlayerType.Local).heartTimer.Pause(); // Mark Hp

        GamePlayerInfo.localPlayer.lockDashGauge.Lock();
        Vector3 _target_position;

        yield return null;
        while (true)
        {
            // Looking three packs ahead of the last played domino lets judging pause before the
            // stream-start stick is reached.
            var _distination = GamePlayerInfo.localPlayer.lastPlayObject.DominoPack.NextPack.NextPack.NextPack;
            if (_distination.dominoObject.dominoType == DominoType.Stick)
            {
                if ((_distination.dominoObject as DominoStick).StreamTouchType == StreamType.Start)
                {
                    break;
                }
            }
            yield return null;
        }
        // Judging stays paused until the end; hits are sent by hand through TutoTouch meanwhile.
        DominoPlayJudge.Ins.Pause();
        // Then waits until that stream-start stick itself is the last played object.
        while (true)
        {
            yield return null;
            var _dominoObject = GamePlayerInfo.localPlayer.lastPlayObject;
            if (_dominoObject.dominoType == DominoType.Stick)
            {
                var _stick = _dominoObject as DominoStick;
                if (_stick.StreamTouchType == StreamType.Start)
                {
                    break;
                }
            }
        }
        {
            var _stick_current = GamePlayerInfo.localPlayer.lastPlayObject as DominoStick;

            UiGameBlind.ins.In_BringIn(this);
            // Speed 0 freezes play through this object's time scaler; the waits below use real
            // time, so they still advance.
            PGameSpeed.ins.GetTimeScaler(this).SetSpeed(0);

            _target_position = GamePlayerInfo.localPlayer.lastPlayObject.GetViewPosition();
            var _targetArrowPos = _target_position + new Vector3(0, 2f);
            UiTutoFocus.ins.In_BringIn(_target_position, 900f);
            yield return new WaitForSecondsRealtime(0.5f);
            UiTutoMessage.ins.In_BringIn(Msg.TUTOA_3);
            UiTutoArrow.ins.In_BringIn(_targetArrowPos);
            yield return new WaitForSecondsRealtime(0.3f);
            UiTutoTouch.ins.In_BringIn(new Vector3(-182, -212), true);
            UiTutoInput.ins.Start_Check_Pressing();

            DominoStick _stick_previous = null;
            DominoStick _stick_lastHit = null;
            // Each frame, tracks the current and previous stick as lastPlayObject changes and
            // moves focus and arrow to follow it.
            while (true)
            {
                if (_stick_current != GamePlayerInfo.localPlayer.lastPlayObject)
                {
                    _stick_previous = _stick_current;
                    _stick_current = GamePlayerInfo.localPlayer.lastPlayObject as DominoStick;
                }

                _target_position = GamePlayerInfo.localPlayer.lastPlayObject.GetViewPosition();
                _targetArrowPos = _target_position + new Vector3(0, 2f);
                UiTutoFocus.ins.MoveFocus(_target_position, 900f);
                UiTutoArrow.ins.MovePosition(_targetArrowPos);

                if (UiTutoInput.ins.IsPressing())
                {
                    // While pressing, the previous stick is judged once as a touch if it is a
                    // touch domino; _stick_lastHit keeps the same stick from being sent twice.
                    // Example: when the current stick changes from A to B, A becomes previous and
                    // goes to TutoTouch once.
                    if (_stick_lastHit != _stick_previous && _stick_previous.IsTouchDomino)
                    {
                        _stick_lastHit = _stick_previous;
                        DominoPlayJudge.Ins.TutoTouch(_stick_lastHit);
                    }

                    // Reaching the end stick freezes time and leaves the loop; letting go at any
                    // point freezes time until the press resumes.
                    if (_stick_current.StreamTouchType == StreamType.End)
                    {
                        PGameSpeed.ins.GetTimeScaler(this).SetSpeed(0);
                        break;
                    }
                    else
                    {
                        PGameSpeed.ins.GetTimeScaler(this).SetSpeed(1);
                    }
                }
                else
                {
                    PGameSpeed.ins.GetTimeScaler(this).SetSpeed(0);
                }
                yield return null;
            }
            // Waits until the press is released before closing the tutorial UI.
            while (true)
            {
                yield return null;
                if (UiTutoInput.ins.IsPressing() == false)
                {
                    break;
                }
            }
            UiTutoInput.ins.Hide();
            UiTutoMessage.ins.In_DissMiss();
            UiTutoArrow.ins.In_DissMiss();
            UiTutoTouch.ins.In_DissMiss();
            UiTutoFocus.ins.In_DissMiss();
            yield return new WaitForSecondsRealtime(0.4f);
            PGameSpeed.ins.RemoveTimeAdjuster(this);
            UiGameBlind.ins.In_DissMiss(this);

            PlayManager.GetInstance(PlayerType.Local).heartTimer.Resume(); // Mark Hp
            PlayManager.GetInstance(PlayerType.Local).lockLife.UnLock();
            GamePlayerInfo.localPlayer.lockDashGauge.UnLock();

            // The end stick was never passed to TutoTouch inside the loop, which only judges the
            // previous stick, so it is judged here.
            DominoPlayJudge.Ins.TutoTouch(_stick_current);
        }
        DominoPlayJudge.Ins.Resume();
        CompleteTutorial();
        Destroy(gameObject);
    }

    private void CompleteTutorial()
    {
        // Saving step 2 is what lets Tutorial_3.HasTutorial's step check pass.
        LocalPlayer.ins.localDisk.SetTutorialStep(2, LocalPlayer.ins.userCode);//<--s_tutorial
    }

    private void Out_Play()
    {
        StopAllCoroutines();
    }
}
