/*
 * Pooled one-shot effect: Play moves it to a position and activates it, and after one second it
 * hides itself and pushes itself back into the pool.
 */
using UnityEngine;
using System.Collections;

public class EffectStarExplosion : MonoBehaviour
{
    [Header("-수동연결-")]
    public Transform mTn;
    
    public void Play(Vector3 pos)
    {
        mTn.position = pos;
        gameObject.SetActive(true);
        StartCoroutine(CoPlay());
    }

    IEnumerator CoPlay()
    {
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);

        GameEffect.Ins.PoolEffectStarExplosion.Push(this);
    }
}
