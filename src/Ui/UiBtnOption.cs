/*
 * Option button panel that is shown and hidden with the PAnimRoot clips "BringIn" and "DissMiss".
 * Awake sets up the animation root and deactivates the object, so the panel stays hidden until
 * In_BringIn. Each transition calls PUiSuperBlind.ins.BringIn with this object, plays the clip,
 * waits for the clip's length in real time and then calls DissMiss.
 */
using System.Collections;
using UnityEngine;

public class UiBtnOption : MonoBehaviour {

    public PAnimRoot m_animRoot;
    public Transform body;

    public static UiBtnOption ins { get; private set; }
    private void Awake() {
        ins = this;
        body.gameObject.SetActive( true);
        m_animRoot.Initlize();
        gameObject.SetActive( false);
    }
    void OnDestroy() {
        if ( ins == this) {
            ins = null;
        }
    }

    FSM mFsm = new FSM();

    #region Bring In - DissMiss
    public void In_BringIn() {
        // A call is ignored only when the FSM is already in the target state. Otherwise
        // StopAllCoroutines is passed to the state change and a new coroutine starts.
        if( mFsm.currentState != global::State.BRING_IN) {
            gameObject.SetActive( true);
            mFsm.ChangeState( global::State.BRING_IN, StopAllCoroutines);
            StartCoroutine( Co_BringIn());
        }
    }
    IEnumerator Co_BringIn() {
        PUiSuperBlind.ins.BringIn( gameObject);
        m_animRoot.Play( "BringIn");
        yield return new WaitForSecondsRealtime( m_animRoot.GetLength( "BringIn"));
        PUiSuperBlind.ins.DissMiss( gameObject);
    }
    public void In_DissMiss() {
        // After the dismiss clip ends the object stays active, which differs from the dash button.
        if( mFsm.currentState != global::State.DISS_MISS) {
            mFsm.ChangeState( global::State.DISS_MISS, StopAllCoroutines);
            StartCoroutine( Co_DissMiss());
        }
    }
    IEnumerator Co_DissMiss() {
        PUiSuperBlind.ins.BringIn( gameObject);
        m_animRoot.Play( "DissMiss");
        yield return new WaitForSecondsRealtime( m_animRoot.GetLength( "DissMiss"));
        PUiSuperBlind.ins.DissMiss( gameObject);
    }

    #endregion
}
