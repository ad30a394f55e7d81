/*
 * While playing, shows the fever object in place of the dash object and cycles the fever sprite's
 * tint. Stop brings the dash object back. The FSM makes repeated Play or Stop calls return at once
 * without restarting anything.
 */
using DG.Tweening;
using UnityEngine;

public class UiBtnDash_EffectText : MonoBehaviour {

    public UISprite mySprite;

    DG.Tweening.Tweener mTwn;
    int mIndex = -1;
    Color mCurrentColor = Color.white, mNextColor = Color.white;

    public GameObject goDash, goFever;

    FSM fsm = new FSM();

    internal void Stop() {
        if ( fsm.currentState == State.STOP) { return; }
        fsm.ChangeState( State.STOP, StopTween);
        
        StopTween();

        goDash.SetActive( true);
        goFever.SetActive( false);
    }

    void StopTween() {
        PUtil.KillTween( ref mTwn);
    }

    internal void Play() {
        if ( fsm.currentState == State.PLAY) { return; }
        fsm.ChangeState( State.PLAY, StopTween);
            
        goDash.SetActive( false);
        goFever.SetActive( true);
        
        Play_();
    }

    /// <summary>
    /// Each step lerps from the sprite's current color to the next color over 0.1 s and restarts
    /// itself when it completes. The tint keeps cycling until the tween is killed.
    /// </summary>
    void Play_() {

        StopTween();

        mCurrentColor = mySprite.color;
        mNextColor = GetNextColor();
        mTwn = DOVirtual.Float( 0, 1, 0.1f, OnChangedColor).SetEase( Ease.Linear).OnComplete( Play_);
    }

    Color GetNextColor() {
        // mIndex starts at -1 and wraps after 3, so the colors run red, yellow, white, green and
        // then red again.
        ++mIndex;
        if ( mIndex > 3) {
            mIndex = 0;
        }

        switch (mIndex) {

            case 0:
            return Color.red;

            case 1:
            return Color.yellow;

            case 2:
            return Color.white;

            case 3:
            return Color.green;

            case 4:
            default:
            return Color.blue;
        }
    }

    void OnChangedColor( float value) {
        mySprite.color = Color.Lerp( mCurrentColor, mNextColor, value);
    }
}
