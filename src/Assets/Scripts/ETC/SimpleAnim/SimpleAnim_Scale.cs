/*
 * SimpleAnim subclass holding start and end scale values and an ease. ChangeScale applies one
 * value to all three axes, so 0.5 gives (0.5, 0.5, 0.5).
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SimpleAnim_Scale : SimpleAnim
{
    public float startScale;
    public float endScale = 1;
    public Ease ease = Ease.OutQuad;

    public override void Play()
    {

    }

    void PlayAnimation()
    {

    }

    void ChangeScale(float startScale)
    {
        transform.localScale = new Vector3(startScale, startScale, startScale);
    }


    public override void Stop()
    {
        KillTwn();
    }


    void KillTwn()
    {
    }
}
