/*
 * Snaps a transform to startPosition, then tweens its local position to endPosition over moveTime
 * with DOTween. Any earlier tween is killed on each Play and when the object is disabled.
 */
using DG.Tweening;
using UnityEngine;

public class AdjustLocalPosition : MonoBehaviour
{
    public Vector3 startPosition;
    public Vector3 endPosition;

    public Ease moveEase = Ease.Linear;
    public Transform target;

    public float moveTime = 0.5f;

    Tweener m_twn;

    public void Play()
    {
        if (target == null)
            target = transform;

        Stop();

        target.localPosition = startPosition;

        m_twn = target.DOLocalMove(endPosition, moveTime).SetEase(moveEase).SetRelative(false);
    }

    private void OnDisable()
    {
        Stop();
    }

    void Stop()
    {
        PUtil.KillTween(ref m_twn);
    }
}
