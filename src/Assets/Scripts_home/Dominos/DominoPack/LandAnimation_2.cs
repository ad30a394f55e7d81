/*
 * Tilts this object to 30 degrees over 0.15 s when the DominoLand found with PUtil.FindRoot is
 * stepped on. Stepping off does nothing, so the tilt stays. Subscriptions are made in Awake and
 * removed in OnDestroy.
 */
using DG.Tweening;
using UnityEngine;

public class LandAnimation_2 : MonoBehaviour
{
    DominoLand myLand;
    Transform myTn;

    Tweener mTwn;

    void Awake()
    {
        myTn = transform;
        if (myLand == null)
        {
            myLand = PUtil.FindRoot<DominoLand>(transform);
            myLand.onStepOn += OnStepOn;
            myLand.onStepOut += OnStepOut;
        }
    }

    private void OnDestroy()
    {
        if (myLand != null)
        {
            myLand.onStepOn -= OnStepOn;
            myLand.onStepOut -= OnStepOut;
        }
    }

    private void OnStepOn()
    {
        Animation1();
    }

    private void Animation1()
    {
        PUtil.KillTween(ref mTwn);
        mTwn = myTn.DOLocalRotate(new Vector3(0, 0, 30), 0.15f).SetEase(Ease.OutSine);
    }

    private void OnStepOut()
    {
    }
}
