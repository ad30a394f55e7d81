/*
 * Flies an astronaut from its pack to the next pack and lands it there. Play starts four
 * coroutines in the same frame: two that set the body scale, a decaying push (FlyStep1) and a
 * steady homing move (FlyStep2). Both movement coroutines write transform.position each frame, so
 * their motions add together. When FlyStep2 gets close to its target, FlyStep3 stops every
 * coroutine and hands the landing to a DOTween sequence. That sequence ends by shaking the camera,
 * playing the ground-hit sound and hitting the next pack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class AstronautMove : MonoBehaviour
{
    private PAutoRotation mAutoRotation;
    private DominoPack myPack;
    public AudioClip clipGroundHit;
    private PAnimator mAnim;
    /// <summary>
    /// Saved by Play and kept for the flight.
    /// </summary>
    private System.Action mOnFinish;

    /// <summary>
    /// Landing sequence. It is killed before a new one is built so that two sequences never move
    /// the transform at once.
    /// </summary>
    private Sequence mSeq;

    /// <summary>
    /// Both pack.NextPack and the child PAutoRotation and PAnimator must exist. FlyStep3 uses
    /// mAutoRotation without looking it up, so Play must run first.
    /// </summary>
    internal void Play(DominoPack pack, System.Action onFinish)
    {
        FindPAnimator();

        myPack = pack;
        mOnFinish = onFinish;

        FindAutoRotation();
        mAutoRotation.Play();

        mAnim.SetMotion("fly");

        StartCoroutine(BodyScaleRoutine());
        StartCoroutine(BodyScaleApplyRoutine());
        StartCoroutine(FlyStep1());
        StartCoroutine(FlyStep2());
    }

    /// <summary>
    /// Target scale written by BodyScaleRoutine and read each frame by BodyScaleApplyRoutine.
    /// </summary>
    private float m_curScale = 1f;
    private IEnumerator BodyScaleApplyRoutine()
    {
        var _velocity = 0f;
        var _tn = transform;
        while (true)
        {
            // SmoothDamp with a 0.5 s smoothing time, so the scale eases toward the target instead
            // of jumping. Z is kept at 1.
            var s = Mathf.SmoothDamp(_tn.localScale.x, m_curScale, ref _velocity, 0.5f);
            _tn.localScale = new Vector3(s, s, 1);
            yield return null;
        }
    }

    private IEnumerator BodyScaleRoutine()
    {
        var _tn = transform;
        Vector2 _startPos = _tn.position;
        Vector2 _endPos = GetArrivePosition();
        float _fullDist = (_endPos - _startPos).magnitude;

        float _scaleMax = 4f;
        float _scaleMin = 1f;
        while (true)
        {
            Vector2 _curPos = _tn.position;
            // Straight-line distance from the start divided by the start-to-arrival distance. It
            // is not progress along the curved path.
            float _funcX = (_curPos - _startPos).magnitude / _fullDist;
            if (_funcX <= 0.5f)
            {
                // In the first half the target only rises. For example, a fraction of 0.25 gives
                // Lerp(1, 4, 0.5) = 2.5.
                var targetScale = Mathf.Lerp(_scaleMin, _scaleMax, _funcX * 2);
                if (targetScale > m_curScale)
                {
                    m_curScale = targetScale;
                }
            }
            else if (_funcX < 1)
            {
                // In the second half the target only falls. For example, a fraction of 0.75 gives
                // Lerp(4, 1, 0.5) = 2.5.
                var targetScale = Mathf.Lerp(_scaleMax, _scaleMin, (_funcX - 0.5f) * 2);
                if (targetScale < m_curScale)
                {
                    m_curScale = targetScale;
                }
            }
            else
            {
                m_curScale = 1f;
                break;
            }
            yield return null;
        }
    }

    private Vector3 GetArrivePosition()
    {
        // Three units above the next pack's hit point, along its up direction.
        return myPack.NextPack.GetHitBottom() + myPack.NextPack.GetUp() * 3f;
    }

    IEnumerator FlyStep2()
    {
        var target = GetArrivePosition();
        while (true)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * 4f);

            // Compares squared distance, so this stops within about 0.45 units.
            if ((target - transform.position).sqrMagnitude < 0.2f)
                break;

            yield return null;
        }

        // 마지막 도달
        FlyStep3();
    }

    IEnumerator FlyStep1()
    {
        // Starts at 7 units/s and slows by 1.5 units/s each second, so it reaches zero after about
        // 4.7 s.
        var velocity = (myPack.GetNextDirection() + transform.up).normalized * 7f;
        while (true)
        {
            transform.position += velocity * Time.deltaTime;
            velocity = Vector3.MoveTowards(velocity, Vector3.zero, Time.deltaTime * 1.5f);
            if (velocity.sqrMagnitude <= Mathf.Epsilon)
                break;
            yield return null;
        }
    }

    private void FlyStep3()
    {
        FindPAnimator();

        mAutoRotation.Stop();
        mAutoRotation.ResetRotation();

        // Also stops both scale coroutines, so the scale stays wherever SmoothDamp had brought it.
        StopAllCoroutines();

        PUtil.KillTween(ref mSeq);

        mAnim.SetMotion("landingReady");

        // Rise point five units above the hit point, reached over 1 s with OutQuad.
        var x = myPack.NextPack.GetHitBottom() + myPack.NextPack.GetUp() * 5f;

        var j = PUtil.Angle2D(myPack.NextPack.GetUp());
        mSeq = DOTween.Sequence();
        mSeq.Append(base.transform.DOMove(x, 1f).SetEase(Ease.OutQuad).SetRelative(false));
        // Rotates to the next pack's up angle over 0.3 s, starting just after the rise begins.
        mSeq.Insert(0.01f, transform.DORotate(new Vector3(0f, 0f, j), 0.3f, RotateMode.Fast).SetRelative(false));
        // Drops to half a unit left of the hit point over 0.5 s. The callbacks run only after this
        // step.
        mSeq.Append(base.transform.DOMove(myPack.NextPack.GetHitBottom() + myPack.NextPack.GetLeft() * 0.5f, 0.5f).SetEase(Ease.InQuad).SetRelative(false));
        mSeq.AppendCallback(ShakeCamera);
        mSeq.AppendCallback(FlyEnd);
    }

    private void FlyEnd()
    {
        PlayAudioGroundHit();
        HitNextDominoPack();
    }

    void PlayAudioGroundHit()
    {
        PSoundManager.ins.PlayOneShot(clipGroundHit);
    }

    void HitNextDominoPack()
    {
        myPack.NextPack.HitManual();
    }

    /// <summary>
    /// Looks up the animator lazily and keeps it cached.
    /// </summary>
    private void FindPAnimator()
    {
        if (mAnim == null)
        {
            mAnim = GetComponentInChildren<PAnimator>();
        }
    }

    private void ShakeCamera()
    {
        PGameCam.Ins.ShakeCamera();
    }

    void FindAutoRotation()
    {
        if (mAutoRotation == null)
        {
            mAutoRotation = GetComponentInChildren<PAutoRotation>();
        }
    }
}
