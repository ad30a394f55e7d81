/*
 * Shoots a hidden projectile from the whale at the next pack. Initlize hides m_pino. Play waits
 * 0.5 seconds and triggers the shoot animation, then 0.3 seconds later shows m_pino and sends it
 * with Domino_Bow_Move toward the next object's center. Position, rotation and scale effects start
 * alongside the flight. When the flight completes, the scale effect stops, the crash sound and
 * camera shake play, and the next pack is hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DominoToy_Whale : DominoToy
{
    [Header("-수동연결-")]
    public Transform mTnHitBottom;
    public Transform mTnCenter;
    public Transform m_pino;

    public AudioClip clipPinoFly;
    public AudioClip clipCrash;

    public AdjustLocalPosition m_pino_ajdust_position;
    public DominoTimeRotation m_pino_rotation;
    public Toy_Scale_ByMove pino_scale;

    public Animator m_anim;

    public override void Initlize(PlayerType onwer)
    {
        base.Initlize(onwer);

        // The projectile stays inactive until PlayRoutine shows it at the moment of the shot.
        HideArrow();
    }

    void HideArrow()
    {
        m_pino.gameObject.SetActive(false);
    }

    public override Vector3 GetHitBottom()
    {
        return mTnHitBottom.position;
    }

    public override float MovingDistToNextObject => 0;
    public override float RemainDistToNextObject => 0;

    public override Vector3 GetCenter()
    {
        return mTnCenter.position;
    }

    public override Vector3 GetViewPosition()
    {
        // The view position tracks the projectile, not the whale body, so it moves during the
        // shot.
        return m_pino.position;
    }

    public override void Play()
    {
        SetLastObject();

        StartCoroutine(PlayRoutine());
    }

    IEnumerator PlayRoutine()
    {
        yield return new WaitForSeconds(0.5f);
        
        m_anim.SetTrigger("shoot");

        yield return new WaitForSeconds(0.3f);

        m_pino.gameObject.SetActive(true);

        PlayAudio_BowFly();

        m_pino.GetComponent<Domino_Bow_Move>().Play(DominoPack.NextPackOjbect.GetCenter(),
            10, 9.8f, OnFinishShoot);

        // These effects start after the flight call, and of the three only pino_scale is stopped
        // in OnFinishShoot.
        m_pino_ajdust_position.Play();
        m_pino_rotation.Play();
        pino_scale.Play();
    }

    void PlayAudio_BowFly()
    {
        PSoundManager.ins.PlayOneShot(clipPinoFly);
    }

    void PlaySound_Crash()
    {
        PSoundManager.ins.PlayOneShot(clipCrash);
    }

    void OnFinishShoot()
    {
        pino_scale.Stop();

        PlaySound_Crash();

        PGameCam.Ins.ShakeCamera();

        DominoPack.NextPack.HitManual();
    }

    public override void PlayByDash()
    {
        Play();
    }

    internal override void PlayByRide()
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
    public override void InitlizeRotation()
    {
    }
}
