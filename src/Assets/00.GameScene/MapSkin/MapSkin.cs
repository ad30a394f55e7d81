/*
 * Map skin effect that toggles a single target. Awake sets it to the opposite of toActive. Play
 * switches it to toActive at once, or after delay seconds through a coroutine. Stop cancels any
 * pending switch and restores the opposite state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapSkin : MapSkin_Base
{
    public bool toActive = true;
    public Transform m_target;
    public float delay = 0f;

    private void Awake()
    {
        m_target.gameObject.SetActive(!toActive);
    }
    public override void Play()
    {

        if (delay == 0f)
        {
            m_target.gameObject.SetActive(toActive);
        }
        else
        {
            StartCoroutine(DelayPlay());
        }
    }

    IEnumerator DelayPlay()
    {
        yield return new WaitForSeconds(delay);
        m_target.gameObject.SetActive(toActive);
    }

    public override void Stop()
    {
        StopAllCoroutines();
        m_target.gameObject.SetActive(!toActive);
    }
}
