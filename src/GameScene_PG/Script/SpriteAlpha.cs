/*
 * Linearly fades the target sprite's alpha from 1 down to 0 or to 0.3 over the given time. Each
 * call restarts from 1 and kills any running fade, which is also killed on disable.
 */
using DG.Tweening;
using UnityEngine;

public class SpriteAlpha : MonoBehaviour {
    [Header("-수동연결-")]
    public SpriteRenderer target;

    Tweener mTwn;

    void OnDisable() {
        PUtil.KillTween(ref mTwn);
    }

    public void FadeOut(float t) {
        PUtil.KillTween(ref mTwn);
        mTwn = DOVirtual.Float(1, 0, t, OnChangedAlpha).SetEase(Ease.Linear);
    }
    public void FadeOutFaint(float t) {
        PUtil.KillTween(ref mTwn);
        mTwn = DOVirtual.Float(1, 0.3f, t, OnChangedAlpha).SetEase(Ease.Linear);
    }
    void OnChangedAlpha(float a) {
        target.color = PUtil.ChangeAlpha(target.color, a);
    }
}
