/*
 * Sends the zombie running along the domino line on a DominoRider2. Play counts the line with
 * DominoUtil.CountEmptyObject, and each object the rider reaches that is not a Stick or Toy raises
 * mRunCount. At mPauseCount the zombie idles and the rider pauses for a random 0.3 to 1 second.
 * The rider then resumes at speed 15 with an attack sound. Reaching a Stick or Toy stops the rider
 * and returns the zombie to idle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DominoToy_Zombie : DominoToy
{
    [Header("-수동연결-")]
    public Transform mTnHitBottom;
    public Transform mTnCenter;
    public DominoRider2 mDominoRider;

    private int mTotalCount;
    private int mPauseCount;
    private int mRunCount;

    public AudioClip clipStart;
    public AudioClip clipAttack;

    public DominoToy_AdjustPosition adjustPosition;
    public Animator anim;

    public AudioClip clipGroundHit;

    public override void Initlize(PlayerType onwer)
    {
        base.Initlize(onwer);

        PlayAnimIdle();
    }

    void PlayAnimIdle()
    {
        anim.SetTrigger("idle");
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
        return mDominoRider.currentPos;
    }

    public override void Play()
    {
        SetLastObject();

        PlayAnimRun();

        mTotalCount = DominoUtil.CountEmptyObject(this);

        // The pause comes two objects before the counted total, so a count of 6 pauses on the 4th
        // passed object. With a count below 3 the target is 0 or less, and because mRunCount is
        // raised before the check, no pause happens.
        mPauseCount = mTotalCount - 2;
        mRunCount = 0;

        PSoundManager.ins.PlayOneShot(clipStart);

        adjustPosition.AdjustLocalPosition();

        mDominoRider.In_Play(5, this, transform, TightType.There,
                            OnChangedObject);
    }

    void OnChangedObject(DominoObject _domino)
    {
        // Stick and Toy end the run before the count is raised, so they never count toward the
        // pause.
        if (_domino.dominoType == DominoType.Stick || _domino.dominoType == DominoType.Toy)
        {
            mDominoRider.In_Stop();
            In_Stop();
            return;
        }

        mRunCount++;

        if (mRunCount == mPauseCount)
        {
            PlayAnimIdle();
            mDominoRider.Pause();
            WaitMomonet();
        }
    }

    void WaitMomonet()
    {
        StartCoroutine(WaitMomonetRoutine());
    }

    IEnumerator WaitMomonetRoutine()
    {
        yield return new WaitForSeconds(Random.Range(0.3f, 1f));

        PSoundManager.ins.PlayOneShot(clipAttack);

        PlayAnimRun();

        mDominoRider.SetSpeed(15);
        mDominoRider.Resume();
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

    void PlayAnimRun()
    {
        anim.SetTrigger("run");
    }

    void In_Stop()
    {
        StopAllCoroutines();

        PlayAnimIdle();

        mDominoRider.In_Stop();
    }

    public override void ReadyToHit()
    {
    }
    public override void InitlizeRotation()
    {
    }
}
