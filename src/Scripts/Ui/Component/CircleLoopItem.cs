/*
 * Plays one ring that grows and fades out. Each Play restarts a one-second tween that scales the
 * object from half size up to the given size, and the alpha fades to zero over the second half of
 * that second.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent( typeof( AnimatedAlpha))]
public class CircleLoopItem : MonoBehaviour {

    DG.Tweening.Sequence mSeq;
    public AnimatedAlpha animatedAlpha;

    void Reset() {
        animatedAlpha = GetComponent< AnimatedAlpha>();
    }

    public void Play( float size) {

        if ( !gameObject.activeSelf) {
            gameObject.SetActive( true);
        }

        // Killing the previous sequence first lets a ring that is still animating restart from 0.5
        // scale and full alpha.
        PUtil.KillTween( ref mSeq);
        transform.localScale = new Vector3( 0.5f, 0.5f, 0.5f);
        animatedAlpha.alpha = 1;
        mSeq = DOTween.Sequence();
        mSeq.Append( transform.DOScale( size, 1));
        mSeq.Insert( 0.5f, DOVirtual.Float( 1, 0, 0.5f, OnChangedAlpha));
    }

    void OnChangedAlpha( float value) {
        animatedAlpha.alpha = value;
    }
}
