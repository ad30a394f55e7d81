/*
 * Abstract base for timed UI animations whose delays add up along the delayParent chain: a delay
 * of 0.3 under a parent at 0.2 gives totalDelay 0.5 and, with easeTime 0.5, a totalEaseTime of
 * 1.0.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public abstract class UAnimBase : MonoBehaviour
{
    public float easeTime = 0.5f;
    public float delay;

    public UAnimBase delayParent;

    public abstract void Play();
    public abstract void Stop();

    public float totalEaseTime
    {
        get
        {
            return totalDelay + easeTime;
        }
    }
    public float totalDelay
    {
        get
        {
			if (delayParent != null)
			{
				return delayParent.totalDelay + delay;
			}
			else
			{
				return delay;
			}
        }
    }
}
