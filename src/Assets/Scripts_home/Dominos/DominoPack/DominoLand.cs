/*
 * Base for the land piece under a domino pack. Subclasses report a LandType and set themselves up
 * from the pack. StepOn and StepOut sink the body and raise it back with tweens, and raise events
 * that add-on components subscribe to. Each step first kills the tween in progress, so the new
 * motion replaces the old one.
 */
using DG.Tweening;
using System;
using UnityEngine;

public abstract class DominoLand : MonoBehaviour
{
    [Header("-수동연결-")]
    public Collider2D mLandCollider;

    public Transform mTnImg;

    public Transform mBody;

    Tweener mTwn;

    /// <summary>
    /// Both events start with an empty delegate, so they can be raised without a null check even
    /// when nothing has subscribed.
    /// </summary>
    public event Action onStepOn = delegate { };
    public event Action onStepOut = delegate { };

    public abstract LandType LandType { get; }

    public abstract void Initlize(DominoPack pack);


    public void StepOn()
    {
        PUtil.KillTween(ref mTwn);
        // Snapping the body to zero first makes the 0.2 drop over 0.1 s start from rest, even in
        // the middle of a rise.
        mBody.localPosition = Vector3.zero;
        mTwn = mBody.DOLocalMoveY(-0.2f, 0.1f).SetRelative(false);

        onStepOn();
    }

    public void StepOut()
    {
        PUtil.KillTween(ref mTwn);
        mTwn = mBody.DOLocalMoveY(0, 0.3f).SetRelative(false);

        onStepOut();
    }

    internal void SetLandCollier(bool v)
    {
        mLandCollider.enabled = v; return;
    }

    internal Vector3 GetCenter()
    {
        return transform.position;
    }

    internal void Hide()
    {
        gameObject.SetActive(false);
    }

    internal Transform GetLandTransform()
    {
        return mTnImg.transform;
    }

    internal void ReadyToHit()
    {
    }
}
