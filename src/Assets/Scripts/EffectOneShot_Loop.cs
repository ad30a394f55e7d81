/*
 * Plays a particle effect for playTime seconds, stops every child particle system, and destroys
 * the object killDelay seconds later. Disabling the object at any point also destroys it. Initlize
 * must run before Play so the particle list exists when playback stops.
 */
using System.Collections;
using UnityEngine;

public class EffectOneShot_Loop : MonoBehaviour {
    public float        playTime    = 2f;
    public float        killDelay   = 5f;

    private bool mIsPlay;
    private ParticleSystem[] mAllParticleSystem;

    internal void Play() {
        // This guard means repeated Play calls start only one timer.
        if(mIsPlay == false) {
            mIsPlay = true;
            gameObject.SetActive(true);
            StartCoroutine(CoPlay());
        }
    }

    IEnumerator CoPlay() {
        yield return new WaitForSeconds(playTime);
        StopAllParticle();
        yield return new WaitForSeconds(killDelay);
        Destroy(gameObject);
    }

    void StopAllParticle() {
        for(int i = 0; i < mAllParticleSystem.Length; i++) {
            mAllParticleSystem[i].Stop();
        }
    }

    private void OnDisable() {
        Destroy(gameObject);
    }

    public void Initlize() {
        mAllParticleSystem = transform.GetComponentsInChildren<ParticleSystem>(true);
    }
}
