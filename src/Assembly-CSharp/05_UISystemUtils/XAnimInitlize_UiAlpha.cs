/*
 * Whenever the component is enabled, sets the target's alpha to the configured value, and reports
 * zero length.
 */
using UnityEngine;
using DG.Tweening;

public class XAnimInitlize_UiAlpha : XAnimBase
{
    public AnimatedAlpha target;

    public float alpha = 1f;

    public override float GetLength()
    {
        return 0f;
    }

    void OnEnable()
    {
        Play();
    }

    public void Play()
    {
        target.alpha = alpha;
    }

}
