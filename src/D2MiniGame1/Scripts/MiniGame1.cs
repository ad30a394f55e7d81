/*
 * Runs one round of the coin-collecting mini game through a small state machine. Play moves from
 * None or End to Initialize, which hides the main-game UI and background behind a scene blind,
 * spawns coins and player, and sets up the camera follower. In_Play then reveals the scene and
 * starts a half-second polling coroutine. Once the player passes the camera's right limit, In_End
 * fades out, destroys coins and player, and hands control back to GameManager. The state checks
 * make repeated calls do nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class MiniGame1 : MonoBehaviour {

    public static MiniGame1 ins { get; private set; }

    FSM fsm = new FSM();

    public MiniGame_Score minigameScore = new MiniGame_Score();
    public bool isIgnore_gameOver;

    public bool isStarted { get; private set; }

    /// <summary>
    /// Static, so it outlives each round; MiniGame_Player.ChangeScale reads it to enlarge the next
    /// player.
    /// </summary>
    public static bool m_isNextPlayerToBigSize;

    public AudioClip clipMinigameBgm;

    private void Awake() {
        ins = this;
    }

    private void OnDestroy() {
        if (ins == this) {
            ins = null;
        }
    }

    internal void Play() {
        In_Initlize();
    }

    void In_Initlize() {//Initlize
        // A round starts only from the idle or finished state, so calling Play while a round runs
        // is ignored.
        if (fsm.currentState == State.None || fsm.currentState == State.MINI_GAME_END) {
            fsm.ChangeState(State.MINI_GAME_INITLIZE);

            isStarted = false;
            isIgnore_gameOver = false;

            PUiSuperBlind.ins.BringIn(gameObject);
            PSoundManager.ins.BGM_FadeOut();

            UiSceneBlind.ins.In_BringIn(false, () => {

                UiBtnDash.ins.ScreenOut();
                UiCombo.Ins.ScreenOut();
                BackgroundPack.ins.Hide();
                MiniGameBackground.ins.Show();
                // Turns the whole mini game by a random multiple of 90 degrees; the top and bottom
                // limits computed just below depend on this rotation.
                RotationBodyRandom();
                DominoCameraZoom.Ins.SetOriginalSize(true);

                MiniGame_Coins.Ready();
                MiniGame_Coins.ins.InitlizeCoins();

                MiniGame_Player.Ready();
                MiniGame_Player.ins.Initlize(LocalPlayer.ins.selectedCharacter);
                MiniGame_Player.ins.SetLimit(GetMiniGameTop(), GetMiniGameBottom());
                MiniGame_Player.ins.MovePositionForStart();

                MiniGame_CamMove.ins.Initlize();
                MiniGame_CamMove.ins.SetEndPos(GetMiniGameEndPos());
                MiniGame_CamMove.ins.SetPos(MiniGame_Player.ins.transform);

                UiMiniGameCoinGet.ins.In_BringIn();

                MiniGame_Player.ins.In_Play();
                In_Play();
            });
        }
    }

    public static bool IsNextPlayerToBigSize() {
        return m_isNextPlayerToBigSize;
    }

    internal static void SetNextPlayerSizeToBig(bool _b) {
        m_isNextPlayerToBigSize = _b;
    }

    private void RotationBodyRandom() {
        switch (UnityEngine.Random.Range(0, 4)) {
            case 0: transform.localRotation = Quaternion.Euler(0, 0, 0); break;
            case 1: transform.localRotation = Quaternion.Euler(0, 0, 90); break;
            case 2: transform.localRotation = Quaternion.Euler(0, 0, 180); break;
            case 3: transform.localRotation = Quaternion.Euler(0, 0, 270); break;
            default: transform.localRotation = Quaternion.Euler(0, 0, 270); break;
        }
    }

    /// <summary>
    /// The camera stops five units past the farthest coin, and the round ends once the player
    /// crosses that x.
    /// </summary>
    private float GetMiniGameEndPos() {
        return MiniGame_Coins.ins.GetLastCoinLocalPosition().x + 5;
    }

    float GetMiniGameTop() {
        // At 0 or 180 degrees the field's vertical axis matches the screen's, so the orthographic
        // size is used; otherwise the horizontal extent is used. A half-unit margin is kept.
        float s = transform.localRotation.eulerAngles.z;
        if (s == 0 || s == 180) {
            return PGameCam.Ins.Cam.orthographicSize - 0.5f;
        } else {
            return PGameCam.Ins.originalOrthographic_horizontal - 0.5f;
        }
    }

    float GetMiniGameBottom() {
        return -GetMiniGameTop();
    }

    private void In_Play() {
        if(fsm.currentState == State.MINI_GAME_INITLIZE) {
            fsm.ChangeState(State.MINI_GAME_PLAY, StopAllCoroutines);

            UiSceneBlind.ins.DissMiss(() => {

                MiniGame_CamMove.ins.In_Play();

                PUiSuperBlind.ins.DissMiss(gameObject);
                PSoundManager.ins.BGM_FadeIn(clipMinigameBgm);
                isStarted = true;
                //Play 중간에 kill되어도 괜찮게 StartCoroutine.
                StartCoroutine(Co_Play_CheckGameEnd());
            });
        }
    }

    IEnumerator Co_Play_CheckGameEnd() {
        while(true) {
            yield return new WaitForSeconds(0.5f);
            // Polled twice a second, so the end can come up to half a second after the crossing.
            if (MiniGame_Player.ins.localX > MiniGame_CamMove.ins.limitMax.x) {
                break;
            }
        }

        In_End();
    }

    private void In_End() {
        // While set, the round never ends on its own; Play resets it to false.
        if(isIgnore_gameOver) { return; }
        
        if(fsm.currentState == State.MINI_GAME_PLAY) {
            fsm.ChangeState(State.MINI_GAME_END);
            MiniGame_CamMove.ins.In_Stop();
            PUiSuperBlind.ins.BringIn(gameObject);

            PSoundManager.ins.StopBGM();

            UiSceneBlind.ins.In_BringIn(false, ()=> {
                PUiSuperBlind.ins.DissMiss(gameObject);
                In_End_2();
            });
        }
    }

    private void In_End_2() {
        KillChild();
        MiniGameBackground.ins.Hide();
        GameManager.Ins.In_Play();
    }

    void KillChild() {
        MiniGame_Coins.ins.Kill();
        MiniGame_Player.ins.Kill();
    }

    /// <summary>
    /// Gives 0 when no mini game instance exists.
    /// </summary>
    public static int Get_Collected_Gold() {
        if (ins == null) { return 0; }
        return ins.minigameScore.catchCount;
    }
}
