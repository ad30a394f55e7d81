/*
 * Loops the dash-level pulse. Play picks level 1, level 2 or the level-3 branch. Each level runs
 * DOTween sequences that fade one to three AnimatedAlpha layers in, hold, fade them out and
 * repeat, and they fire ring effects through UiBtnDash_CircleLoop. The in and out sequences call
 * each other, so the loop keeps running until Hide sets mNextHide and the next in step sees it.
 * Each level change kills the running sequence before starting its own.
 */
using DG.Tweening;
using UnityEngine;

public class UiBtnDash_ActiveAnimation : MonoBehaviour {
    bool isPlaying;
    public UiBtnDash_CircleLoop circleLoop;
    
    #region bring in
    bool mNextHide = false;
    public AnimatedAlpha mAnimAlpha_1, mAnimAlpha_2, mAnimAlpha_3;

    int mPower = 1;
    int mNext = 1;

    DG.Tweening.Sequence mSeq;

    public GameObject effect2, effect3;
    
    internal void Play( int petEnergyPower) {
        mPower = petEnergyPower;

        // PlayAnimation copies mNext back into mPower and uses the level-3 branch for every value
        // other than 1 or 2, including 0.
        mNext = mPower;

        // Play clears a pending Hide so that the new level loops again.
        mNextHide = false;

        if ( !isPlaying) {
            isPlaying = true;
            gameObject.SetActive( true);
        }

        PlayAnimation();
        
    }

    void PlayAnimation() {

        mPower = mNext;

        switch ( mPower) {
            case 1: PlayAnimation_1(); break;
            case 2: PlayAnimation_2(); break;
            default: PlayAnimation_3(); break;
        }
    }

    void PlayAnimation_2() {
        PUtil.KillTween( ref mSeq);

        PUtil.SetActive( effect2, true);
        PUtil.SetActive( effect3, false);

        PlayAnimation_2_In();
    }
    void PlayAnimation_3() {
        PUtil.KillTween( ref mSeq);

        // If a Hide is pending here, level 3 stops before its effect objects are turned on.
        if ( mNextHide) {
            return;
        }

        PUtil.SetActive( effect2, true);
        PUtil.SetActive( effect3, true);

        PlayAnimation_3_In();
    }

    void PlayAnimation_2_In() {
        if ( mNextHide) { return; }

        mSeq = DOTween.Sequence();

        mSeq.AppendCallback( MakeRingEffect_2);   // out->in 직후

        // Fades start from each layer's current alpha. Layer 1 runs from 0 to 0.5 s and layer 2
        // from 0.1 to 0.6 s. The appended 0.5 s interval then puts the out step at 1.1 s. The ring
        // of size 1.2 fires at 0 s and the ring of size 1 at 0.1 s.
        mSeq.Append( DOVirtual.Float( mAnimAlpha_1.alpha, 1.0f, 0.5f, ChangedAlpha_1).SetEase( Ease.OutQuad));
        mSeq.InsertCallback( 0.1f, MakeRingEffect_1);
        mSeq.Insert( 0.1f, DOVirtual.Float( mAnimAlpha_2.alpha, 1.0f, 0.5f, ChangedAlpha_2).SetEase( Ease.OutQuad));
        mSeq.AppendInterval( 0.5f);
        mSeq.AppendCallback( PlayAnimation_2_Out);
    }

    void PlayAnimation_3_In() {
        if ( mNextHide) { return; }

        mSeq = DOTween.Sequence();

        mSeq.AppendCallback( MakeRingEffect_3);   // out->in 직후

        // Layers are staggered by 0.1 s: layer 1 runs 0 to 0.5 s, layer 2 runs 0.1 to 0.6 s and
        // layer 3 runs 0.2 to 0.7 s. The out step therefore starts at 1.2 s. Rings of size 1.5,
        // 1.2 and 1 fire at 0, 0.1 and 0.2 s.
        mSeq.Append( DOVirtual.Float( mAnimAlpha_1.alpha, 1.0f, 0.5f, ChangedAlpha_1).SetEase( Ease.OutQuad));
        mSeq.Insert( 0.1f, DOVirtual.Float( mAnimAlpha_2.alpha, 1.0f, 0.5f, ChangedAlpha_2).SetEase( Ease.OutQuad));
        mSeq.InsertCallback( 0.1f, MakeRingEffect_2);
        mSeq.Insert( 0.2f, DOVirtual.Float( mAnimAlpha_3.alpha, 1.0f, 0.5f, ChangedAlpha_3).SetEase( Ease.OutQuad));
        mSeq.InsertCallback( 0.2f, MakeRingEffect_1);
        mSeq.AppendInterval( 0.5f);
        mSeq.AppendCallback( PlayAnimation_3_Out);
    }

    internal void Hide() {
        // Does not kill the running sequence. The loop stops the next time an in step checks this
        // flag, which happens after the current out step finishes.
        mNextHide = true;
    }

    void PlayAnimation_2_Out() {
        mSeq = DOTween.Sequence();

        // The out step fades from full alpha in reverse order, top layer first, then hands back to
        // the in step, which checks mNextHide again.
        mSeq.Append( DOVirtual.Float( 1.0f, 0.0f, 0.5f, ChangedAlpha_2).SetEase( Ease.InQuad));
        mSeq.Insert( 0.1f, DOVirtual.Float( 1.0f, 0.0f, 0.5f, ChangedAlpha_1).SetEase( Ease.InQuad));
        mSeq.AppendInterval( 0.5f);
        mSeq.AppendCallback( PlayAnimation_2_In);
    }

    void PlayAnimation_3_Out() {
        mSeq = DOTween.Sequence();

        mSeq.Append( DOVirtual.Float( 1.0f, 0.0f, 0.5f, ChangedAlpha_3).SetEase( Ease.InQuad));
        mSeq.Insert( 0.1f, DOVirtual.Float( 1.0f, 0.0f, 0.5f, ChangedAlpha_2).SetEase( Ease.InQuad));
        mSeq.Insert( 0.2f, DOVirtual.Float( 1.0f, 0.0f, 0.5f, ChangedAlpha_1).SetEase( Ease.InQuad));
        mSeq.AppendInterval( 0.5f);
        mSeq.AppendCallback( PlayAnimation_3_In);
    }

    void PlayAnimation_1() {
        PUtil.KillTween( ref mSeq);

        PUtil.SetActive( effect2, false);
        PUtil.SetActive( effect3, false);

        PlayAnimation_1_In();
    }

    void PlayAnimation_1_In() {
        if ( mNextHide) { return; }

        // Level 1 loops by restarting from OnComplete instead of using a separate out step. One
        // cycle lasts 2 s: 0.5 s fade in, 0.5 s hold, 0.5 s fade out and 0.5 s wait.
        mSeq = DOTween.Sequence().OnComplete(() => PlayAnimation_1_In());
        mSeq.AppendCallback( MakeRingEffect_1);
        mSeq.Append( DOVirtual.Float( mAnimAlpha_1.alpha, 1.0f, 0.5f, ChangedAlpha_1).SetEase( Ease.OutQuad));
        mSeq.AppendInterval( 0.5f);
        mSeq.Append( DOVirtual.Float( 1.0f, 0.0f, 0.5f, ChangedAlpha_1).SetEase( Ease.InQuad));
        mSeq.AppendInterval( 0.5f);
    }

    void MakeRingEffect_1() {
        circleLoop.PlayOne( 1);
    }

    void MakeRingEffect_2() {
        circleLoop.PlayOne( 1.2f);
    }

    void MakeRingEffect_3() {
        circleLoop.PlayOne( 1.5f);
    }

    void ChangedAlpha_1( float value) {
        mAnimAlpha_1.alpha = value;
    }
    void ChangedAlpha_2( float v) {
        mAnimAlpha_2.alpha = v;
    }
    void ChangedAlpha_3( float v) {
        mAnimAlpha_3.alpha = v;
    }

    #endregion
    
    void Stop() {

        isPlaying = false;
        PUtil.KillTween( ref mSeq);
    }
}
