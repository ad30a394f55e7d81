/*
 * Plays a landing animation for one stream land of a domino pack. Initlize stores the pack, the
 * trigger distance and a neighbour, then subscribes once to the land's step-on, step-out and
 * changed-to-normal events. Stepping on starts a per-frame check of the pack's stick distance,
 * which fires the animation when the distance passes the threshold. Stepping out cancels the check
 * and reverses the animation. A change to normal stops everything and hides this object for good.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StreamLandSmall : MonoBehaviour
{
    DominoPack myPack = null;
    /// <summary>
    /// The distance the stick must exceed before the landing animation starts; Initlize overwrites
    /// the default of 1.
    /// </summary>
    float mActiveDist = 1;
    StreamLandSmall previous;
    internal void Initlize(DominoPack myPack, float dist, StreamLandSmall previous)
    {
        this.myPack = myPack;
        this.mActiveDist = dist;
        this.previous = previous;
        AddEvent();
    }

    /// <summary>
    /// Guards against calling Initlize more than once, which would otherwise subscribe each handler
    /// twice.
    /// </summary>
    bool mAddedEvent = false;
    void AddEvent()
    {
        if (mAddedEvent)
            return;
        mAddedEvent = true;
        myPack.Land.onStepOn += OnStepOn;
        myPack.Land.onStepOut += OnStepOut;
        (myPack.Land as DominoLand_Stream).onChangedNormal += OnChangedNormal;
    }

    private void OnStepOn()
    {
        Start_CheckLanding();
    }

    void Start_CheckLanding()
    {
        // No check starts after the land has turned normal or while one is already running.
        if(false == mIsChangedToNormal && false == mIsCheckLanding)
        {
            mIsCheckLanding = true;
            StartCoroutine(CheckLandingRoutine());
        }
    }
    bool mIsCheckLanding = false;
    IEnumerator CheckLandingRoutine()
    {
       // The stick is read once when the routine starts and polled each frame after that; the
       // comparison is strict, so a distance equal to mActiveDist does not trigger.
       var stick = myPack.DominoStick_unSafe;
        while(true)
        {
            if(stick.MovingDistToNextObject > mActiveDist)
            {
                Start_Landing();
                break;
            }
            yield return null;
        }
    }

    void Start_Landing()
    {
        animLanding.StepOn();
    }
    public AnimLanding animLanding = null;

    private void OnStepOut()
    {
        // Stopping the coroutines and clearing the flag lets the next step-on start a fresh check.
        StopAllCoroutines();
        mIsCheckLanding = false;
        animLanding.StepOut();
    }

    bool mIsChangedToNormal = false;
    private void OnChangedNormal()
    {
        // The flag stays set, so later step-on events never restart the check on this disabled
        // object.
        mIsChangedToNormal = true;
        StopAllCoroutines();
        gameObject.SetActive(false);
    }
}
