/*
 * Tweens the object linearly to a fixed local position and kills the tween on destroy.
 */
using DG.Tweening;
using UnityEngine;

public class DominoToy_AdjustPosition : MonoBehaviour
{
    public Vector3 targetLocalPosition;
    public float moveTime = 0.5f;
    Tweener mTwn;

    public void AdjustLocalPosition()
    {
        // Kills the previous move so that repeated calls restart from the current position.
        PUtil.KillTween(ref mTwn);
        mTwn = transform.DOLocalMove(targetLocalPosition, moveTime).SetEase(Ease.Linear);
    }

    private void OnDestroy()
    {
        PUtil.KillTween(ref mTwn);
    }
}
