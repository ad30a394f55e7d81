using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// A stage map played through the project's own PlayManager, DominoPipeRoot, DominoPack, DominoStick and DominoPlayJudge
// on the frame loop, with the Game scene's objects they reach (GameManager's start-up flow is left out).
public class GameplayTests
{
    /// <summary>
    /// Each object is created under its type's name, which is why
    /// GameObject.Find("DamagedCameraEffect") below finds the one made here.
    /// </summary>
    static readonly Type[] s_sceneObjects = {
        typeof(DominoPlayJudge), typeof(DominoRotationManager), typeof(PGameCam), typeof(PUiCam), typeof(PUiRoot), typeof(UiLife),
        typeof(DominoGuideLine), typeof(Dmonino_ToyCrash_TouchSystem), typeof(GameEffect), typeof(DamagedCameraEffect),
        typeof(DominoCameraZoom), typeof(UiCombo), typeof(UiSystemMessage), typeof(SceneResources), typeof(GameManager) };

    readonly List<(HitJudgeType, DominoStick)> judged = new List<(HitJudgeType, DominoStick)>();
    PlayManager pm;
    DominoPack[] packs;

    void StartStage(int chapter, int stage)
    {
        // Exceptions left from an earlier test would otherwise fail this one's last assertion.
        Debug.exceptions.Clear();
        Chart_Manager.IntilizeCommon();
        LocalPlayer.Ready();
        PSoundManager.Ready();
        // The local player outlives a test, so it is made only when missing.
        if (GamePlayerInfo.localPlayer == null) GamePlayerInfo.MakeLocalPlayer();
        GameManager.SetGameMode(eModeList.Stage); // its end of game reads the mode a user map may have left
        SceneManager.Register("Game", () =>
        {
            foreach (Type t in s_sceneObjects) new GameObject(t.Name).AddComponent(t);
            // This child is added after the loop, once DamagedCameraEffect exists to be its
            // parent.
            new GameObject("effect").AddComponent<SpriteRenderer>().transform.SetParent(GameObject.Find("DamagedCameraEffect").transform);
        });
        SceneManager.LoadNow("Game");
        GameManager.Ins.enabled = false; // only its end of game is used
        GameEffect.Ins.mResEffectTouchJudgment = GameEffect.Ins.mResEffectStarExplosion = null; // unwired in the scene: loaded by stick id
        PBackKey.Ready();
        PUiSuperBlind.Ready();
        PlayManager.MakeInstance(PlayerType.Local);
        GamePlayEvent.MakeInstance(PlayerType.Local);
        pm = PlayManager.GetInstance(PlayerType.Local);
        pm.Initlize(GamePlayerInfo.localPlayer, Difficulty.Easy, eModeList.Stage, chapter, stage);
        GameEffect.Ins.Initlize(pm.pipeRoot.makeDominoNumber);
        DominoRotationManager.Ins.In_Play();
        // Every judgment is recorded, so a test can require exactly one.
        pm.onJudged = (t, s) => judged.Add((t, s));
        // The packs are taken before play starts, and tests index them by the pack's place in the
        // stage map.
        packs = pm.pipeRoot.allDominoPipe[0].DominoPackAll.ToArray();
        pm.In_Play();
    }

    void RunUntilFalling(int pack, float remainBelow)
    {
        Assert.True(Engine.RunUntil(() => DominoObject.LastPlayObject == packs[pack].dominoObject
            && packs[pack].dominoObject.RemainDistToNextObject < remainBelow, 10f));
    }

    [Theory]
    [InlineData(1, 0.9f, HitJudgeType.Good)]     // the stick before it has just started to fall
    [InlineData(0, 0.9f, HitJudgeType.Bad)]      // two sticks early
    public void ATouchIsGradedByHowFarTheChainIsFromTheTouchStick(int fallingPack, float remainBelow, HitJudgeType expected)
    {
        StartStage(1, 1);
        DominoStick touch = packs[2].DominoStick_unSafe;
        Assert.True(touch.IsTouchDomino);
        RunUntilFalling(fallingPack, remainBelow);
        // A whole touch, with one frame pressed and one frame released.
        Input.Press(Vector3.zero); Engine.Step(); Input.Release(); Engine.Step();
        // Single also fails if the touch was judged twice or not at all.
        Assert.Equal((expected, touch), judged.Single());
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void AStreamOfOneStickIsItsOwnEndAndLeavesThePackAfterItPlain()
    {
        StartStage(1, 2); // its stream: packs 7 (start), 8, 9 (end); then a stick, a toy and the end toy
        foreach (int i in new[] { 8, 9 }) packs[i].DominoStick_unSafe.StreamTouchType = StreamType.Null;
        packs[10].DominoStick_unSafe.StreamTouchType = StreamType.Start;   // one stick before a toy
        // Run again so that the stream types are worked out anew from the edited ones.
        pm.pipeRoot.allDominoPipe[0].Initlize_DominoObject();
        // Pack 7, with no stream stick after it any more, ends its own stream, and so does pack
        // 10, the only stick before the toy.
        Assert.Equal(new[] { StreamType.End, StreamType.Null, StreamType.Null, StreamType.End },
            new[] { 7, 8, 9, 10 }.Select(i => packs[i].DominoStick_unSafe.StreamTouchType));
    }
}
