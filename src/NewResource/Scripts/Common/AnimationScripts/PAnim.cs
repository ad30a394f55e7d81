/*
 * Base class for small tween-driven animation steps. When the component is added or reset in the
 * editor, Reset copies the target and delay from a PAnim_CommonTarget on the same object.
 */
using UnityEngine;

public abstract class PAnim : MonoBehaviour {
    public abstract void Play();
    
    public abstract void Stop();

    public abstract float totalTime { get; }

    public abstract void FillTargetByCommonTarget();

    public abstract void FillDelayByCommonTarget();

    private void Reset()
    {
        FillTargetByCommonTarget();
        FillDelayByCommonTarget();
    }
}
