/*
 * Moves the punch body to a point just behind the next pack's hit bottom and turns it toward that
 * pack. It then plays the punch animation and hits the pack 0.7 seconds later. The steps chain
 * through tween OnComplete callbacks and one coroutine, and mTwn holds whichever tween is running.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class DominoToy_PunchTong : DominoToy
{
    public Transform hitBottom;

    public Transform punchTongBody;

    Tweener mTwn;

    public Animator animPunchTong;

    public override float MovingDistToNextObject => 0;
    public override float RemainDistToNextObject => 0;

    public override Vector3 GetCenter()
    {
        return transform.position;
    }

    public override Vector3 GetHitBottom()
    {
        return hitBottom.position;
    }

    public override Vector3 GetViewPosition()
    {
        return punchTongBody.position;
    }

    public override void InitlizeRotation()
    {
        // Without a next pack or its object there is nothing to aim at, so the rotation is left
        // unchanged.
        if (DominoPack.NextPack == null) return;
        if (DominoPack.NextPack.dominoObject == null) return;

        var dir = (GetTargetPosition() - transform.position).normalized;
        transform.rotation = Quaternion.Euler(0, 0, PUtil.Angle2D(-dir));
    }

    Vector3 GetTargetPosition()
    {
        var hit = DominoPack.NextPack.GetHitBottom();
        var dir = DominoPack.NextPack.GetNextDirection(); // 백터 방향
        var up = DominoPack.NextPack.GetUp();
        // Example: a hit point of (5,0,0), direction (1,0,0) and up (0,1,0) give (4,0.5,0), one
        // unit back along the chain and half a unit up.
        return hit + dir * -1 + up * 0.5f;
    }

    Vector3 GetPunchingDirection()
    {
        var hit = DominoPack.NextPack.GetHitBottom();
        var up = DominoPack.NextPack.GetUp();
        // Aims from the body's current position at the point half a unit above the hit bottom,
        // without the backward offset used for the approach.
        return (hit + up * 0.5f - punchTongBody.position).normalized;
    }

    public override void Play()
    {
        SetLastObject();

        KillTwn();

        // SetSpeedBased turns 10 into a speed in units per second instead of a duration, so a
        // longer approach takes more time.
        mTwn = punchTongBody.DOMove(GetTargetPosition(), 10).SetSpeedBased(true).OnComplete(Play_Step2);
    }

    void Play_Step2()
    {
        KillTwn();

        mTwn = punchTongBody.DORotate(
            new Vector3(0, 0, PUtil.Angle2D(GetPunchingDirection())), 240).SetSpeedBased(true).SetEase(Ease.OutBack)
            .OnComplete(Play_Step3);
    }

    void Play_Step3()
    {
        StartCoroutine(Play_Step3_Routine());
    }

    IEnumerator Play_Step3_Routine()
    {
        animPunchTong.SetTrigger("punch");

        yield return new WaitForSeconds(0.7f);

        DominoPack.NextPack.HitManual();
    }

    void KillTwn()
    {
        PUtil.KillTween(ref mTwn);
    }

    public override void PlayByDash()
    {
        Play();
    }

    public override void PlayManual()
    {
        Play();
    }

    public override void ReadyToHit()
    {
    }

    internal override void PlayByRide()
    {
        Play();
    }
}
