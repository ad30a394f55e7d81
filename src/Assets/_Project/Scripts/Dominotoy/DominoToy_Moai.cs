/*
 * Drives the Moai toy. After the start clip plays for the length of the Moai_Start animation, the
 * Moai walks along the domino line on a DominoRider. It stops with a camera shake, a ground-hit
 * sound and the out motion when the rider reaches a Stick or Toy object, or when the ride finishes
 * on a pack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DominoToy_Moai : DominoToy
{
    [Header("-수동연결-")]
    public Transform mTnHitBottom;
    public Transform mTnCenter;
    public DominoRider mDominoRider;
    public Transform mTnCar;
    public DominoToy_AdjustPosition adjustLocalPosition;

    private DominoObject mNextDominoObejct;

    public PAnimator anim;

    public AudioClip clipStart;
    public AudioClip clipMove;
    public AudioClip clipGroundHit;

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

    /// <summary>
    /// Measured from the car transform's current position to hitLineEnd each time it is read.
    /// </summary>
    public override float RemainDistToNextObject => Vector3.Distance(mTnCar.position, hitLineEnd);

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
        PSoundManager.ins.PlayOneShot(clipStart);

        anim.SetMotion("start");

        // Waiting for the start clip's length makes movement begin only after the start animation.
        yield return new WaitForSeconds(anim.GetLength("Moai_Start"));

        adjustLocalPosition.AdjustLocalPosition();

        PSoundManager.ins.PlayOneShot(clipMove);

        anim.SetMotion("walk");

        // OnChangedObject and OnFinishRide are the two ways this ride ends, and both lead to
        // In_Stop.
        mDominoRider.In_Play(10, this, transform, TightType.There,
                            OnChangedObject,
                            OnFinishRide);
    }

    /// <summary>
    /// Walks forward from the next pack's object through each object's own pack link. It stops at
    /// null or at the first Stick or Toy and leaves that result in mNextDominoObejct.
    /// </summary>
    void CatchNextStickOrToy()
    {
        mNextDominoObejct = DominoPack.NextPackOjbect;

        while (true)
        {
            if (mNextDominoObejct == null)
            {
                break;
            }
            else if (mNextDominoObejct.dominoType == DominoType.Stick || mNextDominoObejct.dominoType == DominoType.Toy)
            {
                break;
            }
            else
            {
                mNextDominoObejct = mNextDominoObejct.DominoPack.NextPackOjbect;
            }
        }
    }

    void OnFinishRide(DominoPack pack)
    {
        // A finish callback that carries no pack skips the stop effects.
        if (pack == null)
        {
            return;
        }

        In_Stop();
    }

    void In_Stop()
    {
        // Stops any coroutine still pending on this component, so no remaining step of CoPlay runs
        // after the stop.
        StopAllCoroutines();

        PGameCam.Ins.ShakeCamera();

        PSoundManager.ins.PlayOneShot(clipGroundHit);

        anim.SetMotion("out");
    }

    void OnChangedObject(DominoObject domino)
    {
        if (domino == null)
        {
            return;
        }

        // Only Stick and Toy objects halt the Moai; other object types the rider passes keep the
        // ride going.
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
