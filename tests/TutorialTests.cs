using UnityEngine;
using Xunit;
using static Session;

// J9: the tutorial stages played from the start as typed, each one after the result of the one before.
public class TutorialTests
{

    static int Step() { return LocalPlayer.ins.localDisk.GetTutorialStep(); }

    /// <summary>Waits for the tutorial's stop; the chain stands still under it until the player's tap.</summary>
    static void Stop(string _message, int _step)
    {
        Type("wait UiTutoInput");
        Assert.True(Shown(UiTutoFocus.ins));
        Assert.Equal(_message, UiTutoMessage.ins.m_lbDesc.text);
        // The chain stands still if the last played piece is the same one after the wait.
        DominoObject at = DominoObject.LastPlayObject;
        Type("wait 3");
        Assert.Same(at, DominoObject.LastPlayObject);
        // The step is saved only after the player's tap, so it still reads one below the stage's
        // own.
        Assert.Equal(_step - 1, Step());
    }

    static void ToNext()
    {
        // A stage's end, in order: skip, result, coin gain, item popup, next stage.
        Type("wait UiTouchToSkip", "tap UiTouchToSkip.BtnSkip", "wait UiResult", "wait 2", "tap UiResult.BtnGainCoin", "tap UiGetItem.In_DissMiss", "tap UiResult.BtnNext");
    }

    [Fact]
    public void J9_Stages_1_2_To_1_4_WaitUnderTheFocusUntilTheTapAndSaveTheStep()
    {
        using (Session s = new Session())
        {
            s.ToLobby();
            // Stage 1-1 stops twice, and each stop takes a click.
            Type("wait 1", "tap UiDailyRewardDay#1.BtnGain", "tap UiBackBlind.BtnClose", "tap UiGameModeItem#0.Btn_Click", "tap UiGameStageItem#0.OnClick", "tap UiTutorial.BtnClose",
                "wait UiTutoInput", "tap UiTutoInput.Btn_Click", "wait UiTutoInput", "tap UiTutoInput.Btn_Click");
            ToNext();

            Stop(Msg.TUTOA_3, 2); // 1-2: hold along the stream
            Type("tap UiTutoInput.Btn_OnPressing", "wait 3"); // the chain runs while pressed, to the stream's end, and waits for the release
            Assert.True(Shown(UiTutoInput.ins));
            Assert.Equal(StreamType.End, (DominoObject.LastPlayObject as DominoStick).StreamTouchType);
            Type("tap UiTutoInput.Btn_OnRelease");
            // The step is saved only on the release, not while the button is pressed.
            Assert.True(Engine.RunUntil(() => Step() == 2, 5f));
            Assert.Equal(3, GamePlayerInfo.localPlayer.judgeData.perfect); // the stream's start, loop and end, each judged as held
            ToNext();

            Stop(Msg.TUTOA_4, 3); // 1-3: the toy
            Type("tap UiTutoInput.Btn_Click");
            Assert.True(Engine.RunUntil(() => Step() == 3, 5f));
            ToNext();

            Stop(Msg.TUTOA_5, 4); // 1-4: dash, slow, the mini game and the end
            Type("tap UiTutoInput.Btn_Click");
            // All five stops of 1-4 keep step 3. Only the last tap saves 4.
            Stop(Msg.TUTOA_6, 4);
            Type("tap UiTutoInput.Btn_Click");
            Stop(Msg.TUTOA_7, 4);
            Type("tap UiTutoInput.Btn_Click");
            Stop(Msg.TUTOA_8, 4);
            Type("tap UiTutoInput.Btn_Click");
            Stop(Msg.TUTOA_9, 4);
            Type("tap UiTutoInput.Btn_Click");
            Assert.True(Engine.RunUntil(() => Step() == 4, 5f));
            Assert.Empty(Debug.exceptions);
        }
    }
}
