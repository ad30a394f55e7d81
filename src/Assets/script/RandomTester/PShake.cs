/*
 * Shakes this object's local position with DOTween: a long, strong shake for the screen and a
 * brief, small one for touches. Each shake kills the running tween and recenters first, and on
 * completion it snaps back to zero.
 */
using DG.Tweening;
using UnityEngine;

public class PShake : MonoBehaviour
{
    public Tweener mTwn;

    public Transform mTn;

    void Awake()
    {
        mTn = transform;
    }

    public void ShakeScreen()
    {
        PUtil.KillTween(ref mTwn);
        mTn.localPosition = Vector3.zero;

        mTwn = mTn.DOShakePosition(0.8f, new Vector3(0.6f, 0.6f, 0),
            40, 90, false, true)
            .OnComplete(ResetPosition);
    }

    public void ShakeTouch()
    {
        PUtil.KillTween(ref mTwn);
        mTn.localPosition = Vector3.zero;

        mTwn = mTn.DOShakePosition(0.05f, new Vector3(0.2f, 0.2f, 0),
            40, 90, false, true)
            .OnComplete(ResetPosition);
    }

    void ResetPosition()
    {
        mTn.localPosition = Vector3.zero;
    }
}
