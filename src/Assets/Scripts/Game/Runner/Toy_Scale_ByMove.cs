/*
 * While running, scales the object between startScale and endScale according to the bow move's
 * process value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Toy_Scale_ByMove : MonoBehaviour
{
    public float endScale = 1;
    public Domino_Bow_Move bowMove;
    public float startScale;

    public void Play()
    {
        StartCoroutine(PlayRoutine());
    }

    IEnumerator PlayRoutine()
    {
        var _tn = transform;
        _tn.localScale = new Vector3(startScale, startScale, 1);

        while (true)
        {
            // Lerp clamps process to the range 0 to 1. Z stays at 1.
            var s = Mathf.Lerp(startScale, endScale, bowMove.process);
            _tn.localScale = new Vector3(s, s, 1);
            yield return null;
        }
    }

    /// <summary>
    /// The loop never ends by itself, so it runs until Stop is called.
    /// </summary>
    internal void Stop()
    {
        StopAllCoroutines();
    }
}
