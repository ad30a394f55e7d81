/*
 * Moves target, or this transform when none is set, from startLocalPos to endLocalPos in local
 * space over easeTime, after an optional delay, on unscaled time.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SimpleAnim_Move : SimpleAnim
{
    public Vector3 startLocalPos;
    public Vector3 endLocalPos;
    public Transform target;

    public Ease ease = Ease.OutQuad;

    Tween mTwn;

    void OnDisable()
    {
        // Disabling mid-move kills the tween and leaves the object where it stopped. An enable
        // with startWithActive set restarts from startLocalPos.
        KillTwn();
    }

    void OnEnable()
    {
        if (startWithActive)
        {
            Play();
        }
    }

    public override void Play()
    {
        if (target == null)
        {
            target = transform;
        }

        KillTwn();

        // Snapped before the delay, so the target waits at the start position.
        target.localPosition = startLocalPos;

        if (delay > 0)
        {
            mTwn = DOVirtual.DelayedCall(delay, PlayAnimation).SetUpdate(true);
        }
        else
        {
            PlayAnimation();
        }
    }

    void PlayAnimation()
    {
        if (target.gameObject.activeSelf == false)
        {
            target.gameObject.SetActive(true);
        }

        // SetRelative(false) makes endLocalPos an absolute position.
        mTwn = target.DOLocalMove(endLocalPos, easeTime).SetUpdate(true).SetRelative(false).SetEase(ease).OnComplete(OnComplete);
    }

    void OnComplete()
    {
        if (endWithInActive == true)
        {
            gameObject.SetActive(false);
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
