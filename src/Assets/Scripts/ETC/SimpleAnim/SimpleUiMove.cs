/*
 * On each enable, sets target to this transform if none is set and finds the first AnimatedAlpha
 * on this object or its children. It then kills both tweens and resets the alpha to 0 and the
 * target to startLocalPos.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SimpleUiMove : MonoBehaviour
{
    public Ease moveEaseIn;
    public Ease moveEaseOut;

    public Transform target;

    AnimatedAlpha mAnimAlpha;
    public float startAlpha = 0;
    public float endAlpha = 1;

    public Vector3 startLocalPos;
    public Vector3 endLocalPos;

    public float timeIn = 0.3f;
    public float timeOut = 0.3f;

    Tweener mTwnAlpha;
    Tweener mTwnMove;

    public void OnEnable()
    {
        if (target == null)
        {
            target = transform;
        }

        FindAnimAlpha();
        StartAnimation();
    }

    void FindAnimAlpha()
    {
        // Null when none is found, which makes StartAnimation throw on the alpha write.
        mAnimAlpha = GetComponentInChildren<AnimatedAlpha>();
    }

    void StartAnimation()
    {
        PUtil.KillTween(ref mTwnAlpha);
        PUtil.KillTween(ref mTwnMove);

        mAnimAlpha.alpha = 0;
        target.localPosition = startLocalPos;
    }
}
