/*
 * Rotates the target about Z from startAngle through rotationAngle degrees, driven by an eased
 * 0-to-1 tween.
 */
using DG.Tweening;
using UnityEngine;

public class DominoTimeRotation : MonoBehaviour
{
    Tweener m_twn;
    public float startAngle;
    public float rotationAngle;
    public Ease rotationEase = Ease.Linear;
    public float rotationTime = 0.5f;
    public Transform target;

    public void Play()
    {
        if (target == null)
        {
            target = transform;
        }

        // Kills any running tween first so that two tweens never write the rotation.
        Stop();

        target.localRotation = Quaternion.Euler(0, 0, startAngle);
        m_twn = DOVirtual.Float(0f, 1f, rotationTime, OnChangedRotation).SetEase(rotationEase).SetRelative(false);
    }

    private void OnChangedRotation(float _v)
    {
        // Mathf.Lerp clamps _v, so overshooting eases stop at the ends. For example, start 30,
        // rotation 90 and _v 0.5 give 75.
        target.localRotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(startAngle, rotationAngle + startAngle, _v));
    }

    private void OnDisable()
    {
        Stop();
    }

    private void Stop()
    {
        PUtil.KillTween(ref m_twn);
    }
}
