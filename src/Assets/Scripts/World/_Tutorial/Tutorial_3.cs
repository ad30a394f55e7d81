/*
 * Runs the third tutorial step, teaching a single touch at a toy domino. It is offered when the
 * saved step is 2 and main stage 3 is selected, and is created and started like the other steps:
 * Ready, then In_Play once from READY. Co_Play locks life, heart timer and dash gauge, lets five
 * dominoes pass, switches the toy touch system into its tutorial dash mode and waits for a toy to
 * become the last played object. Co_CheckDist then pauses judging, freezes time once the toy is
 * within 2.5 of the next object, and shows hints at the next pack's hit point until a touch. It
 * then restores everything, saves step 3 and destroys the object.
 */
using System.Collections;
using UnityEngine;
using static GameInfo;

public class Tutorial_3 : MonoBehaviour
{
    public static Tutorial_3 ins { get; private set; }
    FSM m_fsm = new FSM();
    internal static bool HasTutorial()
    {
        if (LocalPlayer.ins.localDisk.GetTutorialStep() == 2)//-->s_tutorial
        {
            if (LocalPlayer.ins.IsSelectedStage(StageMode.MAIN, 3))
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
            ins = new GameObject("Tutorial_3").AddComponent<Tutorial_3>();
        }
    }

    internal void In_Play()
    {
        if (m_fsm.currentState == State.READY)
        {
            m_fsm.ChangeState(State.PLAY, Out_Play);
            StartCoroutine(Co_Play());
        }
    }
    private IEnumerator Co_Play()
    {
        PlayManager.GetInstance(PlayerType.Local).lockLife.Lock();
        PlayManager.GetInstance(PlayerType.Local).heartTimer.Pause(); // Mark Hp

        GamePlayerInfo.localPlayer.lockDashGauge.Lock();
        yield return SkipDomino(5);
        Dmonino_ToyCrash_TouchSystem.Ins.SetTutoDash();
        while (true)
        {
            if (GamePlayerInfo.localPlayer.lastPlayObject.dominoType == DominoType.Toy)
            {
                // Started as a separate coroutine, so Co_Play ends here while Co_CheckDist keeps
                // running; Out_Play's StopAllCoroutines still stops both.
                StartCoroutine(Co_CheckDist(GamePlayerInfo.localPlayer.lastPlayObject as DominoToy));
                break;
            }
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// Counts changes of lastPlayObject, not frames. Example: with _count 5, it returns on the
    /// fifth time the last played object differs from the one seen before.
    /// </summary>
    private IEnumerator SkipDomino(int _count)
    {
        var _domino_last = GamePlayerInfo.localPlayer.lastPlayObject;
        int _skipCount = 0;
        while (true)
        {
            if (GamePlayerInfo.localPlayer.lastPlayObject != _domino_last)
            {
                _skipCount += 1;
                _domino_last = GamePlayerInfo.localPlayer.lastPlayObject;
                if (_skipCount >= _count)
                {
                    break;
                }
            }
            yield return null;
        }
    }

    private IEnumerator Co_CheckDist(DominoToy _toy)
    {
        DominoPlayJudge.Ins.Pause();
        while (true)
        {
            // Polled every frame while time still runs; judging is already paused.
            if (_toy.RemainDistToNextObject <= 2.5f)
            {
                break;
            }
            yield return null;
        }
        UiGameBlind.ins.In_BringIn(this);
        PGameSpeed.ins.GetTimeScaler(this).SetSpeed(0);
        var _target_position = _toy.DominoPack.NextPack.GetHitBottom();
        var _targetArrowPos = _target_position + new Vector3(0, 2f);
        UiTutoFocus.ins.In_BringIn(_target_position, 900f);
        yield return new WaitForSecondsRealtime(0.5f);
        UiTutoMessage.ins.In_BringIn(Msg.TUTOA_4);
        UiTutoArrow.ins.In_BringIn(_targetArrowPos);
        yield return new WaitForSecondsRealtime(0.3f);
        // The final argument is false here, while the hold tutorial passes true for its touch
        // hint.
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

        PlayManager.GetInstance(PlayerType.Local).lockLife.UnLock();
        PlayManager.GetInstance(PlayerType.Local).heartTimer.Resume(); // Mark Hp
        GamePlayerInfo.localPlayer.lockDashGauge.UnLock();

        DominoPlayJudge.Ins.Resume();

        CompleteTutorial();
        Destroy(gameObject);
    }

    private void CompleteTutorial()
    {
        // Saving step 3 is what lets Tutorial_4.HasTutorial's step check pass.
        LocalPlayer.ins.localDisk.SetTutorialStep(3, LocalPlayer.ins.userCode);//<--s_tutorial
    }

    private void Out_Play()
    {
        StopAllCoroutines();
    }

}
