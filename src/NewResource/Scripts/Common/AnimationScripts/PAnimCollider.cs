/*
 * Enables or disables a Collider2D, either at once or after delay seconds. The delay uses a
 * DOTween delayed call that ignores time scale. Play and disabling the component both kill any
 * pending call, so at most one change is queued.
 */
using UnityEngine;
using DG.Tweening;

public class PAnimCollider : PAnim {
    public float delay = 0.0f;
    public bool isEnable = true;
    public Collider2D target;

    /// <summary>
    /// The pending delayed call, kept so Stop and OnDisable can cancel it before it fires.
    /// </summary>
    Tween mTwn = null;
    public override float totalTime
    {
        get
        {
            return delay;
        }
    }

    void OnDisable()
    {
        Stop();
    }
    public override void Play()
    {
        KillTwn();
        if (delay > 0)
        {
            mTwn = DOVirtual.DelayedCall(delay, ChangeEnableState,true).SetUpdate(true);
        }
        else
        {
            ChangeEnableState();
        }
    }

    void ChangeEnableState()
    {
        target.enabled = isEnable;
    }

    public override void FillTargetByCommonTarget()
    {
        PAnim_CommonTarget commonTarget = GetComponent<PAnim_CommonTarget>();
        if (commonTarget != null)
        {
            // Takes the Collider2D on the common target's own GameObject, not on its children.
            target = commonTarget.target.GetComponent<Collider2D>();
        }
    }

    public override void FillDelayByCommonTarget()
    {
        PAnim_CommonTarget commonTarget = GetComponent<PAnim_CommonTarget>();
        if (commonTarget != null)
        {
            delay = commonTarget.delay;
        }
    }

    
    public override void Stop()
    {
        KillTwn();
    }

    void KillTwn()
    {
        PUtil.KillTween(ref mTwn);
    }
    
}
