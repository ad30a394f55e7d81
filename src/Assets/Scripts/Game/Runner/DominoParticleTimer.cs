/*
 * Stops a particle system a set delay after Play, or after enable when playWithStart is set. It
 * uses its own ParticleSystem when none is assigned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DominoParticleTimer : MonoBehaviour
{
    public float stopAfter = 5;
    public ParticleSystem particle;
    public bool playWithStart;

    public void Play()
    {
        StartCoroutine(PlayRoutine());
    }

    private void OnEnable()
    {
        if (playWithStart)
        {
            Play();
        }
    }

    IEnumerator PlayRoutine()
    {
        if (particle == null)
        {
            particle = transform.GetComponent<ParticleSystem>();
        }

        if (particle == null)
        {
            // With no particle system found, the routine ends without waiting.
            yield break;
        }

        yield return new WaitForSeconds(this.stopAfter);

        particle.Stop();
    }
}
