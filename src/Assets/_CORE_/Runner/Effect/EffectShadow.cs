/*
 * Drives a shadow particle system that mirrors a target's rotation. In_Initlize caches the
 * particles and target once, In_Play starts emission and a per-frame rotation sync, and Out_Play
 * stops both. In_Initlize has to run first, since it creates the state machine the other calls
 * read.
 */
using UnityEngine;
using System.Collections;

public class EffectShadow : MonoBehaviour
{
    PFSM mFsm;

    ParticleSystem mShadowParticle;
    Transform mTarget;

    Transform mTn; 
    
    public void In_Initlize(Transform target)
    {
        if(mFsm == null)
        {
            mFsm = gameObject.AddComponent<PFSM>();
        }

        if(mFsm.currentState == State.INITLIZE)
        {
            return;
        }

        mFsm.ChangeState(State.INITLIZE);


        mShadowParticle = GetComponent<ParticleSystem>();
        mTarget = target;

        mTn = transform;

        mShadowParticle.Stop();
    }

    public void In_Play()
    {
        if(mFsm.currentState == State.PLAY)
        {
            return;
        }

        mFsm.ChangeState(State.PLAY, Out_Play);
        mShadowParticle.Play();

        StartCoroutine(Co_SyncRotation());
    }

    IEnumerator Co_SyncRotation()
    {
        while(true)
        {
            var main = mShadowParticle.main;
            // A target z angle of 90 degrees gives a start rotation of -π/2 radians.
            main.startRotation = -mTarget.rotation.eulerAngles.z * Mathf.Deg2Rad;

            yield return new WaitForEndOfFrame(); 
        }       
    }

    void Out_Play()
    {
        StopAllCoroutines(); 
        mShadowParticle.Stop();
    }

    public void In_Stop()
    {
        if (mFsm.currentState == State.STOP)
        {
            return;
        }
        mFsm.ChangeState(State.STOP);
    }
}
