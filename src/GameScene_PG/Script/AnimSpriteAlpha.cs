/*
 * Tweens the sprite renderer's alpha from its current value up to 1 on FadeIn and down to 0 on
 * FadeOut. An FSM gates the two, so a fade in starts only from a not-ready or stopped state and a
 * fade out only from play.
 */
using DG.Tweening;
using UnityEngine;

public class AnimSpriteAlpha : MonoBehaviour
{
    FSM fsm = new FSM();
    SpriteRenderer mySpriteRenderer;

    Tweener mTwn;

    internal void FadeIn( float t) {
        // The renderer is looked up on the first FadeIn and reused afterwards.
        if(mySpriteRenderer == null) {
            mySpriteRenderer = GetComponent<SpriteRenderer>();
        }
        if(fsm.currentState == State.NOT_READY || fsm.currentState == State.STOP) {
            fsm.ChangeState(State.PLAY, () => {
                StopTween();
            });
            // Any running tween is killed before the new one starts, so two fades never drive the
            // alpha at once.
            StopTween();
            mTwn = DOVirtual.Float(mySpriteRenderer.color.a, 1, t, OnChangedAlpha);
        }
    }
    void OnChangedAlpha(float a) {
        this.mySpriteRenderer.color = PUtil.ChangeAlpha(mySpriteRenderer.color, a);

        

    }

    internal void FadeOut(float t) {
        if (fsm.currentState == State.PLAY) {
            fsm.ChangeState(State.STOP , () => {
                StopTween();
            });
            StopTween();
            mTwn = DOVirtual.Float(mySpriteRenderer.color.a, 0, t, OnChangedAlpha);
        }
    }

    void StopTween() {
        PUtil.KillTween(ref mTwn);
    }
}
