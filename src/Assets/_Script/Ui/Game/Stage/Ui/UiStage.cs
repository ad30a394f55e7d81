/*
 * Shows a stage-intro panel through a static instance. Awake measures both animation lengths and
 * then hides the panel. In_BringIn and In_DissMiss move an FSM between BRING_IN and DISS_MISS,
 * passing StopAllCoroutines as the ChangeState callback, and each starts one coroutine. Each
 * coroutine calls PUiSuperBlind.BringIn with this object, plays its animation object for the
 * measured time, then calls PUiSuperBlind.DissMiss. Bring-in first rebuilds the character face and
 * the stage label; dismiss deactivates the panel when it finishes.
 */
using System.Collections;
using UnityEngine;

public class UiStage : MonoBehaviour {
    public Transform mBody;
    public GameObject mAnimBringIn;
    public GameObject mAnimDissMiss;

    public UILabel m_lbStageInfo;
    /// <summary>
    /// Both 1-second defaults are replaced in Awake by the lengths measured from the two animation
    /// objects.
    /// </summary>
    float mBringInTime = 1f;
    float mDissMissTime = 1f;
    public static UiStage ins { get; private set; }
    FSM mFsm = new FSM();
    public Transform m_faceHolder;
    public GameObject m_face;
    #region BringInDissMiss
    private void Awake() {
        ins = this;
        // The body is activated and the dismiss animation hidden before measuring. The whole panel
        // is then turned off, so it starts hidden while ins is already set.
        mBody.gameObject.SetActive(true);
        mAnimDissMiss.SetActive(false);

        mBringInTime = SimpleAnim.CalAnimationTime(mAnimBringIn);
        mDissMissTime = SimpleAnim.CalAnimationTime(mAnimDissMiss);
        gameObject.SetActive(false);
    }
    private void OnDestroy() {
        if (ins == this)
            ins = null;
    }
    public void In_BringIn() {
        // A bring-in is accepted only from NULL or DISS_MISS, so a repeat call while bringing in
        // is ignored. The object is activated before StartCoroutine because Unity cannot start a
        // coroutine on an inactive object.
        if (mFsm.currentState == State.NULL || mFsm.currentState == State.DISS_MISS) {
            gameObject.SetActive(true);
            mFsm.ChangeState(State.BRING_IN, StopAllCoroutines);
            StartCoroutine(Co_BringIn());
        }
    }

    IEnumerator Co_BringIn() {
        UpdateDisplayForBringIn();
        PUiSuperBlind.ins.BringIn(gameObject);

        mAnimDissMiss.SetActive(false);
        mAnimBringIn.SetActive(true);
        // This is a realtime wait, so the timing is unaffected by Time.timeScale, even at 0.
        yield return new WaitForSecondsRealtime(mBringInTime);
        PUiSuperBlind.ins.DissMiss(gameObject);
    }

    void UpdateDisplayForBringIn() {
        UpdateDisplayForBringIn_Face();
        UpdateDisplayForBringIn_StageInfo();
    }

    void UpdateDisplayForBringIn_StageInfo() {
        m_lbStageInfo.text = GameDesc.Stage_CurrentStage(GameManager.gameMode);
    }

    private void UpdateDisplayForBringIn_Face() {
        // The previous face is destroyed first, so repeated bring-ins leave a single face under
        // m_faceHolder.
        if (m_face != null)
            Destroy(m_face);
        m_face = GameResources.Instantiate_Ui_Character_Face(LocalPlayer.ins.selectedCharacter, m_faceHolder);
    }

    public void In_DissMiss() {
        // Dismiss is accepted only while in BRING_IN, so calling it on a hidden or already
        // dismissing panel does nothing.
        if (mFsm.currentState == State.BRING_IN) {
            mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
            StartCoroutine(Co_DissMiss());
        }
    }
    IEnumerator Co_DissMiss() {
        PUiSuperBlind.ins.BringIn(gameObject);
        mAnimBringIn.SetActive(false);
        mAnimDissMiss.SetActive(true);
        yield return new WaitForSecondsRealtime(mDissMissTime);
        PUiSuperBlind.ins.DissMiss(gameObject);
        // The panel is deactivated only after the blind is lowered, so the next In_BringIn
        // reactivates it.
        gameObject.SetActive(false);
    }
    #endregion

}
