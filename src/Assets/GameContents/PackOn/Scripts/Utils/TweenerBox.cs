/*
 * MonoBehaviour that holds up to three tween handles for one GameObject, for position, rotation
 * and scale, so other code can find them and kill them later. Get adds the component on first use.
 * Each Kill method kills its tween and clears its field through PUtil.KillTween.
 */
using DG.Tweening;
using UnityEngine;

public class TweenerBox : MonoBehaviour
{
    public Tweener twnPosition;
    public Tweener twnRotation;
    public Tweener twnScale;

    public static TweenerBox Get(GameObject go)
    {
        TweenerBox twnBox = go.GetComponent<TweenerBox>();
        if (twnBox == null)
        {
            twnBox = go.AddComponent<TweenerBox>();
        }
        return twnBox;
    }

    public void KillTwnPosition()
    {
        PUtil.KillTween(ref twnPosition);
    }

    public void KillTwnRotation()
    {
        PUtil.KillTween(ref twnRotation);
    }

    public void KillTwnScale()
    {
        PUtil.KillTween(ref twnScale);
    }
}
