/*
 * Launches a homing missile at the next non-empty domino pack. Play first relinks
 * DominoPack.NextPack past any Empty packs and marks this toy as the last object. A coroutine then
 * plays two start sounds and configures the HommingMissile from DominoSetting values before firing
 * it. When the missile reports arrival, the crash sound and camera shake play and the next pack is
 * hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DominoToy_Missile : DominoToy
{
    public Transform rocketTransform;
    public Transform hitBottom;

    public HommingMissile hommingMissile;
    public DominoSetting dominoSetting;

    public AudioClip clipFly;
    public AudioClip clipCrash;
    public AudioClip clipStart;

    public override float MovingDistToNextObject => 0;
    public override float RemainDistToNextObject => 0;

    public override Vector3 GetCenter()
    {
        return rocketTransform.position;
    }

    public override Vector3 GetHitBottom()
    {
        return hitBottom.position;
    }

    public override Vector3 GetViewPosition()
    {
        return GetCenter();
    }

    public override void InitlizeRotation()
    {
    }

    public override void Play()
    {
        // This must run before Co_Play reads DominoPack.NextPack, so the missile targets a real
        // object and not an Empty placeholder.
        AdjustNextDominoPack();

        SetLastObject();

        StartCoroutine(Co_Play());
    }

    private IEnumerator Co_Play()
    {
        PlaySound_Start();

        yield return new WaitForSeconds(0.2f);

        PlaySound_Start();

        yield return new WaitForSeconds(0.3f);

        // Missing references are looked up on first play; the setting comes from the component on
        // this toy's own DominoPack.
        if (hommingMissile == null)
        {
            hommingMissile = transform.GetComponentInChildren<HommingMissile>();
        }

        if (dominoSetting == null)
        {
            dominoSetting = DominoPack.GetComponent<DominoSetting>();
        }

        hommingMissile.SetTarget(DominoPack.NextPack.dominoObject.GetHitBottom());

        // Setting slots 0 to 3 map in order to up, break, rotate and dash power, so reordering the
        // setting values changes the flight.
        hommingMissile.upPower = dominoSetting.GetFloat(0);
        hommingMissile.breakPower = dominoSetting.GetFloat(1);
        hommingMissile.rotatePower = dominoSetting.GetFloat(2);
        hommingMissile.dashPower = dominoSetting.GetFloat(3);

        PlaySound_Fly();

        hommingMissile.Play(Play_HitTarget);
    }

    private void PlaySound_Start()
    {
        PSoundManager.ins.PlayOneShot(clipStart);
    }

    private void PlaySound_Fly()
    {
        PSoundManager.ins.PlayOneShot(clipFly);
    }

    private void AdjustNextDominoPack()
    {
        // This rewrites the pack link itself, so every later read of NextPack, including the hit
        // in Play_HitTarget, also skips the Empty packs. The loop ends only at a non-Empty pack
        // somewhere ahead.
        while (true)
        {
            if (DominoPack.NextPack.dominoObject.dominoType != DominoType.Empty) break;
            DominoPack.NextPack = DominoPack.NextPack.NextPack;
        }
    }

    private void Play_HitTarget()
    {
        PlaySound_Crash();

        PGameCam.Ins.ShakeCamera();

        DominoPack.NextPack.HitManual();
    }

    private void PlaySound_Crash()
    {
        PSoundManager.ins.PlayOneShot(clipCrash);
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
