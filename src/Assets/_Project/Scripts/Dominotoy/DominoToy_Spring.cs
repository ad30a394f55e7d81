/*
 * Fires a flying domino from a spring at the next pack. Initlize spawns the flying piece from
 * Resources as a child of m_domino. Play triggers the spring animation, then after 0.25 seconds
 * starts the piece's spin and a Domino_Bow_Move flight to the next object's center. When the
 * flight completes, the spin stops, the crash sound and camera shake play, and the next pack is
 * hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DominoToy_Spring : DominoToy
{
    [Header("-수동연결-")]
    public Transform mTnHitBottom;
    public Transform mTnCenter;
    public Transform m_domino;

    public AudioClip clipPinoFly;
    public AudioClip clipCrash;


    public RotationObject m_domino_rotation;

    public Animator m_anim;

    public override void Initlize(PlayerType onwer)
    {
        base.Initlize(onwer);

        ChangeFlyDomino();
    }

    void ChangeFlyDomino()
    {
        // The owner's pipeRoot.makeDominoNumber picks the prefab, capped at 13, and the "00"
        // format pads it to two digits. For example, 7 loads Domino_Spring_Item_07 and 20 loads
        // Domino_Spring_Item_13.
        var value = PlayManager.GetInstance(onwer).pipeRoot.makeDominoNumber;

        if (value > 13) value = 13;

        Instantiate(Resources.Load<GameObject>("Domino/Domino_Spring_Item/Domino_Spring_Item_" + value.ToString("00"))
                                            , m_domino);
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
        return m_domino.position;
    }

    public override void Play()
    {
        SetLastObject();

        StartCoroutine(PlayRoutine());
    }

    IEnumerator PlayRoutine()
    {
        m_anim.SetTrigger("play");

        yield return new WaitForSeconds(0.25f);

        PlayAudio_BowFly();

        m_domino_rotation.Play();
        
        // The flight aims at the next object's center, while the hit in OnFinishShoot goes to
        // DominoPack.NextPack.
        m_domino.GetComponent<Domino_Bow_Move>().Play(DominoPack.NextPackOjbect.GetCenter(),
            3, 12.8f, OnFinishShoot);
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
        m_domino_rotation.Stop();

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
