/*
 * Map skin effect that blinks its target. The target is hidden in Awake. After Play, it waits
 * delay seconds, then repeats playTime seconds shown and interval seconds hidden. Stop ends the
 * coroutines and hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapSkin_Loop : MapSkin_Base
{
    public float delay = 0f;
    public float playTime = 2f;
    public float interval = 5f;
    public GameObject target;

    private void Awake()
    {
        target.SetActive(false);
    }

    public override void Play()
    {
        // Each call starts a new loop, and Stop ends all of them at once.
        StartCoroutine(PlayRoutine());
    }

    IEnumerator PlayRoutine()
    {
        yield return new WaitForSeconds(delay);
        while(true)
        {
            target.SetActive(true);
            yield return new WaitForSeconds(playTime);
            target.SetActive(false);
            yield return new WaitForSeconds(interval);
        }
    }

    public override void Stop()
    {
        StopAllCoroutines();
        target.SetActive(false);
    }
}
