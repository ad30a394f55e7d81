/*
 * Once enabled, waits startDelay seconds if it is positive, then repeatedly spawns res at its own
 * position shifted by offsetZ along z. It pauses a random time between minDelay and maxDelay
 * between spawns.
 */
using UnityEngine;
using System.Collections;

public class EffectIntervalGenerate : MonoBehaviour
{
    public float startDelay = 0;

    public float minDelay = 1f;
    public float maxDelay = 1f;

    public float offsetZ = -1f;

    public GameObject res;

    void OnEnable()
    {
        StartCoroutine(AutoGenerateRoutine());
    }

    IEnumerator AutoGenerateRoutine()
    {
        if(startDelay > 0)
        {
            yield return new WaitForSeconds(startDelay);
        }

        while (true)
        {
            GenerateSamePosition(); 

            // With the defaults of 1 and 1, a copy appears every second.
            yield return new WaitForSeconds(UnityEngine.Random.Range(minDelay, maxDelay));
        }
    }

    void GenerateSamePosition()
    {
        Vector3 pos = transform.position;
        pos.z += offsetZ;

        Instantiate(res, pos, Quaternion.identity);
    }
}
