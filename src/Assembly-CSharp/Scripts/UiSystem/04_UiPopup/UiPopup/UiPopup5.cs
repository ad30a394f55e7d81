/*
 * Opens and closes a popup with state-gated coroutines, and each shared service can be switched
 * off by its flag. Unlike the other popup variants, opening is allowed only from DISS_MISS or
 * None. The back blind and back-key handler are registered before the one-frame wait, and the body
 * is parked at x = 10000 during that frame. In_DissMiss starts closing only from BRING_IN. Both
 * transitions wait out the PAnimRoot clip lengths in unscaled time, and each exit callback stops
 * all coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class UiPopup5 : MonoBehaviour
{
    protected FSM mFsm = new FSM();
    /// <summary>
    /// When false, Awake adds no PPopupSystem to this popup.
    /// </summary>
    public bool useIsPopup = true;
    public bool useBackKey = true;
    public bool useBackBlind = true;
    public bool isBackKeyToDissMiss = true;
    public bool useInOutAudio = true;
    public bool useSuperBlind = true;
    public UnityEngine.Transform m_body;
    public PAnimRoot m_animRoot;
    public UIPanel m_panel;

    void Awake()
    {
        m_body.gameObject.SetActive(true);
        if (m_animRoot != null)
        {
            m_animRoot.Initlize();
            // Any "Initlize" clip is played in Awake to set the starting pose.
            if (m_animRoot.Has("Initlize"))
            {
                m_animRoot.Play("Initlize");
            }
        }
        On_Awake();
        // The popup starts hidden until In_BringIn.
        gameObject.SetActive(false);
        if (useIsPopup)
        {
            gameObject.AddComponent<PPopupSystem>();
        }
    }
    void OnDestroy()
    {
        On_Destroy();
    }
    public virtual void In_BringIn()
    {
        // Opening is refused while already open, and in any state other than DISS_MISS or None.
        if (mFsm.currentState == State.DISS_MISS || mFsm.currentState == State.None)
        {
            mFsm.ChangeState(State.BRING_IN, On_Out_BringIn);
            // Activated first, because a coroutine cannot start on an inactive GameObject.
            gameObject.SetActive(true);
            StartCoroutine(Co_BringIn());
        }
    }
    public virtual void In_DissMiss()
    {
        if (mFsm.currentState == State.BRING_IN)
        {
            mFsm.ChangeState(State.DISS_MISS, On_Out_DissMiss);
            StartCoroutine(Co_DissMiss());
        }
    }
    IEnumerator Co_BringIn()
    {
        if (useSuperBlind)
        {
            PUiSuperBlind.ins.BringIn(gameObject);
        }
        // Off-screen at x = 10000 for one frame, then moved back before the clip plays.
        m_body.localPosition = new Vector3(10000f, 0f, 0f);
        if (useBackBlind)
        {
            UiBackBlind.Ins.InBringIn(m_panel, In_DissMissByCancelSystem);
        }
        if (useBackKey)
        {
            // Registered at the start of opening and removed only after the close clip finishes.
            PBackKey.Ins.AddOnClose(m_panel.depth, In_DissMissByCancelSystem);
        }
        if (useInOutAudio)
        {
            PUi.ins.PlayAudioUiOpen();
        }
        On_BringInBefore();
        // One frame passes after On_BringInBefore before the body is placed and the clip starts.
        yield return null;
        m_body.localPosition = Vector3.zero;
        if (m_animRoot != null)
        {
            m_animRoot.Play("BringIn");
            // Unscaled wait of the clip length, so opening finishes even with time paused.
            yield return new WaitForSecondsRealtime(m_animRoot.GetLength("BringIn"));
        }
        if (useSuperBlind)
        {
            PUiSuperBlind.ins.DissMiss(gameObject);
        }
        On_BringInEnd();
    }
    IEnumerator Co_DissMiss()
    {
        // The before-hook runs ahead of the super blind here, the reverse of the order on open.
        On_DissMissBefore();
        if (useSuperBlind)
        {
            PUiSuperBlind.ins.BringIn(gameObject);
        }
        if (useInOutAudio)
        {
            PUi.ins.PlayAudioUiClose();
        }
        if (useBackBlind)
        {
            UiBackBlind.Ins.InDissMiss(m_panel);
        }
        if (m_animRoot != null)
        {
            m_animRoot.Play("DissMiss");

            var length = m_animRoot.GetLength("DissMiss");
            // A zero-length clip skips the wait and deactivates in the same frame.
            if (length > 0)
            {
                yield return new WaitForSecondsRealtime(length);
            }
        }
        if (useBackKey)
        {
            PBackKey.Ins.RemoveOnClose(In_DissMissByCancelSystem);
        }
        if (useSuperBlind)
        {
            PUiSuperBlind.ins.DissMiss(gameObject);
        }
        // The object is inactive before On_DissMissEnd runs.
        gameObject.SetActive(false);
        On_DissMissEnd();
    }
    protected virtual void On_BringInEnd() { }
    protected virtual void On_BringInBefore() { }
    protected virtual void On_DissMissEnd() { }
    protected virtual void On_DissMissBefore() { }
    protected void In_DissMissByCancelSystem()
    {
        PUi.ins.PlayAudioClick();
        // The back-key hook runs after the click sound, whether or not the popup then closes.
        On_BackKeyToDissMiss();
        if (isBackKeyToDissMiss)
        {
            In_DissMiss();
        }
    }
    protected virtual void On_Out_BringIn()
    {
        // Stops the transition coroutine that is running.
        this.StopAllCoroutines();
    }
    protected virtual void On_Out_DissMiss()
    {
        this.StopAllCoroutines();
    }
    protected virtual void On_Destroy() { }
    protected virtual void On_BackKeyToDissMiss() { }
    protected virtual void On_Awake() { }

}
