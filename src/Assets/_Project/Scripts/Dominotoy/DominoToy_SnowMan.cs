/*
 * Plays the snowman's start and move animations in turn, each for its clip length. It then loops
 * the move animation, adjusts its local position and rides the domino line on a DominoRider. The
 * ride ends through OnChangedObject at a Stick or Toy object, or through OnFinishRide with a pack.
 * Both paths run In_Stop, which plays a camera shake, a ground-hit sound and the end motion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DominoToy_SnowMan : DominoToy
{
    [Header("-수동연결-")]
    public Transform mTnHitBottom;
    public Transform mTnCenter;
    public DominoRider mDominoRider;
    public DominoToy_AdjustPosition adjustLocalPosition;

    public AudioClip m_clipSnowMan;

    private DominoObject mNextDominoObejct;

    public AudioClip clipGroundHit;
    public PAnimator anim;

    public override void Initlize(PlayerType onwer)
    {
        base.Initlize(onwer);

        anim.SetMotion("idle");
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
        return mTnCenter.position;
    }

    public override void Play()
    {
        SetLastObject();

        StartCoroutine(CoPlay());
    }

    public override void PlayManual()
    {
        Play();
    }

    public override void PlayByDash()
    {
        Play();
    }

    internal override void PlayByRide()
    {
        Play();
    }

    IEnumerator CoPlay()
    {
        anim.SetMotion("start");

        // Each wait uses the named animation's length, so the next motion starts as the previous
        // one ends.
        yield return new WaitForSeconds(anim.GetLength("start"));

        PlayAudio_SnowMan();

        anim.SetMotion("move");

        yield return new WaitForSeconds(anim.GetLength("move"));

        anim.SetMotion("move_loop");

        adjustLocalPosition.AdjustLocalPosition();

        mDominoRider.In_Play(10, this, transform, TightType.There,
                            OnChangedObject,
                            OnFinishRide);
    }

    void PlayAudio_SnowMan()
    {
        PSoundManager.ins.PlayOneShot(m_clipSnowMan);
    }

    /// <summary>
    /// Follows NextPackOjbect links from pack to pack until it reaches null or the first Stick or
    /// Toy, and keeps that object in mNextDominoObejct.
    /// </summary>
    void CatchNextStickOrToy()
    {
        mNextDominoObejct = DominoPack.NextPackOjbect;

        while (true)
        {
            if (mNextDominoObejct == null)
                break;
            if (mNextDominoObejct.dominoType == DominoType.Stick || mNextDominoObejct.dominoType == DominoType.Toy)
                break;
            mNextDominoObejct = mNextDominoObejct.DominoPack.NextPackOjbect;
        }
    }

    void OnFinishRide(DominoPack pack)
    {
        // A finish callback without a pack skips the stop effects.
        if (pack == null)
        {
            return;
        }

        In_Stop();
    }

    void In_Stop()
    {
        // Stops any coroutine still running on this component before the end effects play.
        StopAllCoroutines();

        PGameCam.Ins.ShakeCamera();

        PSoundManager.ins.PlayOneShot(clipGroundHit);

        anim.SetMotion("end");
    }

    void OnChangedObject(DominoObject domino)
    {
        if (domino == null)
        {
            return;
        }

        // Only Stick and Toy objects end the ride; other object types the rider reaches are
        // ignored here.
        if (domino.dominoType == DominoType.Stick || domino.dominoType == DominoType.Toy)
        {
            mDominoRider.In_Stop();
            In_Stop();
        }
    }
    public override void ReadyToHit()
    {
    }

    public override void InitlizeRotation()
    {
    }
}
