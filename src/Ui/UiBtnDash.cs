/*
 * Dash button for the local player. Initlize subscribes once to the player's dash events. Each
 * dash change redraws the button from dashCount, and each gauge change refills the amount bar.
 * Presses go out through onDashCall. In_BringIn and In_DissMiss show and hide the button with
 * animations guarded by an FSM, and ScreenOut and ScreenIn move it off screen and back without
 * deactivating it.
 */
using System;
using UnityEngine;

public class UiBtnDash : MonoBehaviour {
    
    public static UiBtnDash ins { get; private set; }
    
    /// <summary>
    /// Starts with an empty handler, so BtnDashCall can invoke it without a null check.
    /// </summary>
    public event Action onDashCall = () => { };

    public UiBtnDash_AmountGauge mDashAmountGauge;
    private Vector3 m_backupPosition;

    [Header("공통")]
    public Collider2D btnCollier;
    public UiBtnDash_ActiveAnimation dashAnimation;
    public int m_lastStep = 0;
    public PAnimRoot m_animStep;
    public GameObject spriteDashOn;
    public GameObject spriteDashOff;
    public GameObject effectLight;
    public UiBtnDash_EffectText effectText;
    public GameObject m_number_1;
    public GameObject m_number_2;

    private bool mAddEvent = false;
    private GamePlayerInfo mGamePlayerInfo;
    
    void OnChangedDashValue( GamePlayerInfo info) {
        mDashAmountGauge.Changed( info);
    }

    void Awake() {
        ins = this;
        // Sets the body and both animation objects to a known state and measures the animation
        // lengths before the object deactivates itself. The button stays hidden until In_BringIn.
        mBody.gameObject.SetActive( true);
        mAnimDissMiss.SetActive( false);
        mAnimBringIn.SetActive( false);

        mBringInTime = SimpleAnim.CalAnimationTime( mAnimBringIn);
        mDissMissTime = SimpleAnim.CalAnimationTime( mAnimDissMiss);

        gameObject.SetActive( false);

        m_animStep.Initlize();
        m_lastStep = 0;
    }

    void OnDestroy() {
        if( ins == this) {
            ins = null;
        }

        RevEvent();
    }

    internal void ScreenOut() {
        // ScreenIn restores the position saved here, so it has to follow a ScreenOut; called
        // without one, it moves the button to the zero vector.
        m_backupPosition = transform.position;
        transform.position = new Vector3( 10000, 0, 0);
    }
    public void ScreenIn() {
        transform.position = m_backupPosition;
    }

    /// <summary>
    /// Unsubscribes only when AddEvent has run, and it looks up the local player info again instead
    /// of using mGamePlayerInfo.
    /// </summary>
    void RevEvent() {
        if ( mAddEvent) { 
            mAddEvent = false;
            var playerInfo = GamePlayerInfo.GetPlayerInfo( PlayerType.Local);
            if ( playerInfo != null) {
                playerInfo.onDashChanged -= OnDashChanged;
                playerInfo.onChangedDashValue -= OnChangedDashValue;
            }
        }
    }

    public void BtnDashCall() {
        onDashCall();
    }

    void OnDashChanged( GamePlayerInfo obj) {
        UpdateDisplay();
    }

    /// <summary>
    /// The player info has to be fetched first, because AddEvent and the gauge setup both use
    /// mGamePlayerInfo.
    /// </summary>
    public void Initlize() {
        mGamePlayerInfo = GamePlayerInfo.GetPlayerInfo( PlayerType.Local);

        AddEvent();
        mDashAmountGauge.Initzlie( mGamePlayerInfo);
        UpdateDisplay();
    }

    private void UpdateDisplay() {
        var info = GamePlayerInfo.GetPlayerInfo( PlayerType.Local);


        if ( info.dashCount > 0) {
            EnableButton( info.dashCount);
        } else {
            DisableButton();
        }

        // m_lastStep is updated after the call so that the next change knows which step to animate
        // out.
        Update_Step(m_lastStep, info.dashCount);
        m_lastStep = info.dashCount;
    }

    private void Update_Step(int _last, int _next) {
        // Each change plays the old step's Out clip and then the new step's In clip. For example,
        // going from 1 to 2 plays Step_1_Out and then Step_2_In. A value outside the cases plays
        // nothing for that side.
        if ( _last == _next) { return; }

        switch (_last) {
        case 0:
            m_animStep.Play("Step_0_Out");
            break;
        case 1:
            m_animStep.Play("Step_1_Out");
            break;
        case 2:
            m_animStep.Play("Step_2_Out");
            break;
        default:
            break;
        }

        switch (_next) {
        case 0:
            m_animStep.Play("Step_0_In");
            break;
        case 1:
            m_animStep.Play("Step_1_In");
            break;
        case 2:
            m_animStep.Play("Step_2_In");
            break;
        case 3:
            m_animStep.Play("Step_3_In");
            break;
        default:
            break;
        }
    }

    void EnableButton( int n) {
        PUtil.SetActive( spriteDashOn, true);
        PUtil.SetActive( spriteDashOff, false);
        btnCollier.enabled = true;

        dashAnimation.Play( n);
        ChangeDashLevel( n);
        // Level 2 or higher adds the light effect, and only level 3 puts the text effect into play
        // mode. At level 3 ChangeDashLevel hides both number objects.
        if ( n >= 2) {
            EffectLightPlay();
        } else {
            EffectLightStop();
        }

        if ( n == 3) { effectText.Play(); } else { effectText.Stop(); }
    }

    void ChangeDashLevel(int n) {
        m_number_1.SetActive( n == 1);
        m_number_2.SetActive( n == 2);
    }

    void DisableButton() {
        PUtil.SetActive( spriteDashOn, false);
        PUtil.SetActive( spriteDashOff, true);
        btnCollier.enabled = false;
        dashAnimation.Hide();
        EffectLightStop();
        effectText.Stop();
    }

    void EffectLightPlay() {
        SimpleAnim.Play( effectLight, "in");
    }

    void EffectLightStop() {
        if ( effectLight.activeSelf) {
            SimpleAnim.Play( effectLight, "out");
        }
    }

    void AddEvent() {
        if ( !mAddEvent) {
            mAddEvent = true;
            mGamePlayerInfo.onDashChanged += OnDashChanged;
            mGamePlayerInfo.onChangedDashValue += OnChangedDashValue;
        }
    }

    enum State { Null, Disable, Enable }

    float mBringInTime = 1, mDissMissTime = 1;
    FSM mFsm = new FSM();

    public GameObject mAnimBringIn, mAnimDissMiss;
    public Transform mBody;

    #region Bring In - DissMiss
    public void In_BringIn() {
        // A bring-in starts only from the initial state or after a dismiss, so repeated calls
        // while the button is showing are ignored. StopAllCoroutines is passed along with the
        // state change.
        if( mFsm.currentState == default(global::State) || mFsm.currentState == global::State.DISS_MISS) {
            gameObject.SetActive( true);
            mFsm.ChangeState( global::State.BRING_IN, StopAllCoroutines);
            StartCoroutine( Co_BringIn());
        }
    }
    System.Collections.IEnumerator Co_BringIn() {
        PUiSuperBlind.ins.BringIn( gameObject);
        mAnimDissMiss.SetActive( false);
        mAnimBringIn.SetActive( true);
        // Waits in real time, so Time.timeScale does not stretch the wait.
        yield return new WaitForSecondsRealtime( mBringInTime);
        PUiSuperBlind.ins.DissMiss( gameObject);
    }
    public void In_DissMiss() {
        // A dismiss runs only after a bring-in, and the object deactivates itself when the dismiss
        // animation ends.
        if( mFsm.currentState == global::State.BRING_IN) {
            mFsm.ChangeState( global::State.DISS_MISS, StopAllCoroutines);
            StartCoroutine( Co_DissMiss());
        }
    }
    System.Collections.IEnumerator Co_DissMiss() {
        PUiSuperBlind.ins.BringIn( gameObject);
        mAnimBringIn.SetActive( false);
        mAnimDissMiss.SetActive( true);
        yield return new WaitForSecondsRealtime( mDissMissTime);
        PUiSuperBlind.ins.DissMiss( gameObject);
        gameObject.SetActive( false);
    }

    #endregion
}
