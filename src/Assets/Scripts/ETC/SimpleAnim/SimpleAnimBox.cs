/*
 * Gives a GameObject one shared place for its move, alpha and scale tweens. Get reuses or adds the
 * component, and the KillTwn methods stop the tweens through PUtil.KillTween, one at a time or all
 * three.
 */
using DG.Tweening;
using UnityEngine;

public class SimpleAnimBox : MonoBehaviour
{
    public Tween twnMove;
    public Tween twnAlpha;
    public Tween twnScale;


    public static SimpleAnimBox Get(GameObject go)
    {
        SimpleAnimBox anim = go.GetComponent<SimpleAnimBox>();
        if (anim == null)
        {
            anim = go.AddComponent<SimpleAnimBox>();
        }

        return anim;
    }

    public void KillTwn()
    {
        PUtil.KillTween(ref twnMove);
        KillTwn_Alpha();
        KillTwn_Scale();
    }

    public void KillTwn_Scale()
    {
        PUtil.KillTween(ref twnScale);
    }

    internal void KillTwn_Alpha()
    {
        PUtil.KillTween(ref twnAlpha);
    }
}
