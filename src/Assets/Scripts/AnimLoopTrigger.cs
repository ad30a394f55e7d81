/*
 * Fires an Animator trigger once after startInterval seconds, then again every interval seconds
 * forever, using real time so the timing ignores Time.timeScale.
 */
using System.Collections;
using UnityEngine;

public class AnimLoopTrigger : MonoBehaviour
{
    public float startInterval = 2.0f;
    public float interval = 5.0f;
    public string animName = "play";

    public Animator m_anim;
    private void Start()
    {
        StartCoroutine(LoopAnimation());
    }

    private IEnumerator LoopAnimation()
    {
        yield return new WaitForSecondsRealtime(startInterval);
        m_anim.SetTrigger(animName);
        while (true)
        {
            yield return new WaitForSecondsRealtime(interval);
            m_anim.SetTrigger(animName);
        }
    }
}
