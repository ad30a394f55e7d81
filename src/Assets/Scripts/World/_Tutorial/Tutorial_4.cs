/*
 * Runs the last tutorial step as five scripted stops played in order: a dash land, a back-dash
 * land, the minigame toy, the start of the minigame itself, and the exit toy. It is offered when
 * the saved step is 3 and main stage 4 is selected, and is created and started like the earlier
 * steps. Co_Play holds life, heart timer and the minigame size-up lock through the whole sequence
 * and releases them only after the last stop. Each stop polls every frame for its condition,
 * freezes game speed, brings in blind, focus, message and arrow, waits for a touch, then dismisses
 * the hints and removes this object's time adjuster. Finishing saves the end step and destroys the
 * object.
 */
using System.Collections;
using UnityEngine;
using static GameInfo;

public class Tutorial_4 : MonoBehaviour
{
    public static Tutorial_4 ins { get; private set; }
    FSM m_fsm = new FSM();
    internal static bool HasTutorial()
    {
        if (LocalPlayer.ins.localDisk.GetTutorialStep() == 3)//-->s_tutorial
        {
            if (LocalPlayer.ins.IsSelectedStage(StageMode.MAIN, 4))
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
            ins = new GameObject("Tutorial_4").AddComponent<Tutorial_4>();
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
        // Unlike Tutorial_2 and Tutorial_3, the dash gauge is left unlocked here.
        GameManager.Ins.minigameSizeUpLock.Lock();
        // Each stop starts only after the previous one's touch is handled. A condition that has
        // already passed by then is not caught, and the sequence waits until it occurs again.
        yield return Co_Play_Dash();
        yield return Co_Play_Slow();
        yield return Co_Tutorial_MiniGame_Start();
        yield return Co_Tutorial_MiniGame();
        yield return Co_Tutorial_End();

        PlayManager.GetInstance(PlayerType.Local).lockLife.UnLock();
        PlayManager.GetInstance(PlayerType.Local).heartTimer.Resume(); // Mark Hp
        GameManager.Ins.minigameSizeUpLock.UnLock();

        // If Out_Play stops the coroutines before this point, the locks above stay held and the
        // step is not saved.
        CompleteTutorial();
        Destroy(gameObject);
    }

    private IEnumerator Co_Tutorial_End()
    {
        DominoPack _clean = null;
        // Checks one pack ahead of the last played object, after a one-frame yield, for the exit
        // toy.
        while (true)
        {
            yield return null;
            _clean = GamePlayerInfo.localPlayer.lastPlayObject.DominoPack.NextPack;
            // The null test guards the toyId read for packs that hold no toy.
            if (_clean.dominoToy_unsafe != null && _clean.dominoToy_unsafe.toyId == GameSetting.DOMINO_TOY_EXIT)
            {
                break;
            }
        }

        UiGameBlind.ins.In_BringIn(this);
        PGameSpeed.ins.GetTimeScaler(this).SetSpeed(0);
        // Focus goes to the exit pack's hit point, not to the current domino.
        var _target_position = _clean.dominoObject.GetHitBottom();
        var _targetArrowPos = _target_position + new Vector3(0, 2f);
        UiTutoFocus.ins.In_BringIn(_target_position, 900f);
        yield return new WaitForSecondsRealtime(0.5f);
        UiTutoMessage.ins.In_BringIn(Msg.TUTOA_9);
        UiTutoArrow.ins.In_BringIn(_targetArrowPos);
        yield return new WaitForSecondsRealtime(0.3f);
        // No touch hint is shown at this stop, so none is dismissed below.
        UiTutoInput.ins.Start_Check_Touch();
        yield return new WaitUntil(() => { return UiTutoInput.ins.IsTouched(); });
        UiTutoInput.ins.Hide();
        UiTutoMessage.ins.In_DissMiss();
        UiTutoArrow.ins.In_DissMiss();
        UiTutoFocus.ins.In_DissMiss();
        yield return new WaitForSecondsRealtime(0.3f);
        PGameSpeed.ins.RemoveTimeAdjuster(this);
        UiGameBlind.ins.In_DissMiss(this);
    }

    private IEnumerator Co_Tutorial_MiniGame()
    {
        while (true)
        {
            // Waits for the minigame to report that it started, then focuses on the minigame
            // player instead of a domino.
            if (MiniGame1.ins.isStarted == true)
            {
                break;
            }

            yield return null;
        }
        UiGameBlind.ins.In_BringIn(this);
        PGameSpeed.ins.GetTimeScaler(this).SetSpeed(0);
        var _target_position = MiniGame_Player.ins.transform.position;
        var _targetArrowPos = _target_position + new Vector3(0, 2f);
        UiTutoFocus.ins.In_BringIn(_target_position, 900f);
        yield return new WaitForSecondsRealtime(0.5f);
        UiTutoMessage.ins.In_BringIn(Msg.TUTOA_8);
        UiTutoArrow.ins.In_BringIn(_targetArrowPos);
        yield return new WaitForSecondsRealtime(0.3f);
        UiTutoTouch.ins.In_BringIn(new Vector3(-182, -212), false);
        UiTutoInput.ins.Start_Check_Touch();
        yield return new WaitUntil(() => { return UiTutoInput.ins.IsTouched(); });
        UiTutoInput.ins.Hide();
        // The touch that closes this stop is applied as a direction change of the minigame player
        // before the hints close.
        MiniGame_Player.ins.ChangeDirection();
        UiTutoMessage.ins.In_DissMiss();
        UiTutoArrow.ins.In_DissMiss();
        UiTutoTouch.ins.In_DissMiss();
        UiTutoFocus.ins.In_DissMiss();
        yield return new WaitForSecondsRealtime(0.3f);
        PGameSpeed.ins.RemoveTimeAdjuster(this);
        UiGameBlind.ins.In_DissMiss(this);
    }

    private IEnumerator Co_Tutorial_MiniGame_Start()
    {
        DominoPack _minigame = null;
        while (true)
        {
            yield return null;
            _minigame = GamePlayerInfo.localPlayer.lastPlayObject.DominoPack.NextPack;
            // Same one-pack-ahead check as the exit stop, matched against the minigame toy id.
            if (_minigame.dominoToy_unsafe != null && _minigame.dominoToy_unsafe.toyId == GameSetting.DOMINO_TOY_MINIGAME)
            {
                break;
            }
        }

        UiGameBlind.ins.In_BringIn(this);
        PGameSpeed.ins.GetTimeScaler(this).SetSpeed(0);
        var _target_position = _minigame.dominoObject.GetHitBottom();
        var _targetArrowPos = _target_position + new Vector3(0, 2f);
        UiTutoFocus.ins.In_BringIn(_target_position, 900f);
        yield return new WaitForSecondsRealtime(0.5f);
        UiTutoMessage.ins.In_BringIn(Msg.TUTOA_7);
        UiTutoArrow.ins.In_BringIn(_targetArrowPos);
        yield return new WaitForSecondsRealtime(0.3f);
        UiTutoInput.ins.Start_Check_Touch();
        yield return new WaitUntil(() => { return UiTutoInput.ins.IsTouched(); });
        UiTutoInput.ins.Hide();
        UiTutoMessage.ins.In_DissMiss();
        UiTutoArrow.ins.In_DissMiss();
        UiTutoFocus.ins.In_DissMiss();
        yield return new WaitForSecondsRealtime(0.3f);
        PGameSpeed.ins.RemoveTimeAdjuster(this);
        UiGameBlind.ins.In_DissMiss(this);
    }

    private IEnumerator Co_Play_Slow()
    {
        while (true)
        {
            // Triggers when the last played object sits on a back-dash land; focus goes to that
            // object's own hit point.
            if (GamePlayerInfo.localPlayer.lastPlayObject.DominoPack.DominoLand.LandType == LandType.BackDash)
            {
                break;
            }
            yield return null;
        }
        UiGameBlind.ins.In_BringIn(this);
        PGameSpeed.ins.GetTimeScaler(this).SetSpeed(0);
        var _target_position = GamePlayerInfo.localPlayer.lastPlayObject.GetHitBottom();
        var _targetArrowPos = _target_position + new Vector3(0, 2f);
        UiTutoFocus.ins.In_BringIn(_target_position, 900f);
        yield return new WaitForSecondsRealtime(0.5f);
        UiTutoMessage.ins.In_BringIn(Msg.TUTOA_6);
        UiTutoArrow.ins.In_BringIn(_targetArrowPos);
        yield return new WaitForSecondsRealtime(0.3f);
        UiTutoInput.ins.Start_Check_Touch();
        yield return new WaitUntil(() => { return UiTutoInput.ins.IsTouched(); });
        UiTutoInput.ins.Hide();
        UiTutoMessage.ins.In_DissMiss();
        UiTutoArrow.ins.In_DissMiss();
        UiTutoFocus.ins.In_DissMiss();
        yield return new WaitForSecondsRealtime(0.3f);
        PGameSpeed.ins.RemoveTimeAdjuster(this);
        UiGameBlind.ins.In_DissMiss(this);
    }

    private IEnumerator Co_Play_Dash()
    {
        while (true)
        {
            // Triggers when the last played object sits on a dash land; this is the first stop of
            // the sequence.
            if (GamePlayerInfo.localPlayer.lastPlayObject.DominoPack.DominoLand.LandType == LandType.Dash)
            {
                break;
            }
            yield return null;
        }
        UiGameBlind.ins.In_BringIn(this);
        PGameSpeed.ins.GetTimeScaler(this).SetSpeed(0);
        var _target_position = GamePlayerInfo.localPlayer.lastPlayObject.GetHitBottom();
        var _targetArrowPos = _target_position + new Vector3(0, 2f);
        UiTutoFocus.ins.In_BringIn(_target_position, 900f);
        yield return new WaitForSecondsRealtime(0.5f);
        UiTutoMessage.ins.In_BringIn(Msg.TUTOA_5);
        UiTutoArrow.ins.In_BringIn(_targetArrowPos);
        yield return new WaitForSecondsRealtime(0.3f);
        UiTutoInput.ins.Start_Check_Touch();
        yield return new WaitUntil(() => { return UiTutoInput.ins.IsTouched(); });
        UiTutoInput.ins.Hide();
        UiTutoMessage.ins.In_DissMiss();
        UiTutoArrow.ins.In_DissMiss();
        UiTutoFocus.ins.In_DissMiss();
        yield return new WaitForSecondsRealtime(0.3f);
        PGameSpeed.ins.RemoveTimeAdjuster(this);
        UiGameBlind.ins.In_DissMiss(this);
    }

    private void CompleteTutorial()
    {
        // Saves GameSetting.TUTO_STEP_END instead of a numbered step.
        LocalPlayer.ins.localDisk.SetTutorialStep(GameSetting.TUTO_STEP_END, LocalPlayer.ins.userCode);//<--s_tutorial
    }

    private void Out_Play()
    {
        StopAllCoroutines();
    }

}
