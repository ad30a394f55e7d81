/*
 * Shows and hides a popup through a PFSM, running one coroutine per transition. In_BringIn and
 * In_DissMiss check the state, switch it and pass an exit callback that stops all coroutines, then
 * start Co_BringIn or Co_DissMiss. While a transition runs, PUiSuperBlind covers this object.
 * Opening registers a back-key handler, parks the body off-screen, brings in the back blind, then
 * plays UiAnim and waits out its length. Closing undoes these steps and deactivates the object.
 * Subclasses plug in through the virtual On_ hooks, which run at fixed points in both sequences.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 하나의 UiPopup 으로 그리기 애니메이션을 동작 시킬수 있음
/// FSM Rule 로 동작 보장 으로한다.
/// FSM은 DissMiss에서 BringIn의 전이는 이루어져야함
/// </summary>
public class UiPopup : MonoBehaviour
{
    public bool UseBackKey = true; // 해당 Panel에서 BackKey를 사용할지 (false일경우 타 UiPopup까지는 전달되지 않음)
    public bool UseBackBlind = true;
    public bool CancelActionToDissMiss = true;
    public bool UseInOutAudio = true;
    /// <summary>
    /// Cleared after the first lookup in UiAnim, so a missing UiAnim is not searched for again and
    /// one added later is never picked up.
    /// </summary>
    private bool mHasUiAnim = true;

    [Header("-자동연결-")]
    public Transform mBody;
    public UiAnim mUiAnim;
    public PFSM mFsm;
    public UIPanel mPanel;

    // ######################################
    // Public Func
    // ######################################
    void Awake()
    {
        // The body is switched on here while the root is switched off below, so the body is ready
        // to show once In_BringIn enables the root.
        Body.gameObject.SetActive(true);


        mFsm = gameObject.AddComponent<PFSM>();
        On_Awake();
        // The popup starts hidden; In_BringIn reactivates it.
        gameObject.SetActive(false);
        gameObject.AddComponent<PPopupSystem>();
    }

    void OnDestroy()
    {
        On_Destroy();
    }

    public Transform Body
    {
        get
        {
            if (mBody == null)
            {
                // Falls back to the first child; GetChild throws if the object has no children.
                mBody = transform.GetChild(0).transform;
            }
            return mBody;
        }
    }
    public UiAnim UiAnim
    {
        get
        {
            // Looks on the root first, then on the body.
            if (mUiAnim == null && mHasUiAnim)
            {
                mUiAnim = gameObject.GetComponent<UiAnim>();
                if (mUiAnim == null)
                {
                    mUiAnim = Body.GetComponent<UiAnim>();

                }
                mHasUiAnim = false;
            }
            return mUiAnim;
        }
    }
    protected PFSM Fsm
    {
        get
        {
            if (mFsm == null)
            {
                mFsm = gameObject.AddComponent<PFSM>();
            }
            return mFsm;
        }
    }
    public UIPanel Panel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = gameObject.GetComponent<UIPanel>();
            }

            return mPanel;
        }
    }

    public bool CanBringInState()
    {
        // Reads mFsm directly, so it needs Awake to have run; any state other than BRING_IN allows
        // a bring-in, including a dismiss still in progress.
        return mFsm.currentState != State.BRING_IN;
    }

    public virtual void In_BringIn()
    {
        if (CanBringInState())
        {
            Fsm.ChangeState(State.BRING_IN, On_Out_BringIn);
            // Activation must come before StartCoroutine, because Unity cannot start a coroutine
            // on an inactive GameObject.
            gameObject.SetActive(true);
            StartCoroutine(Co_BringIn());
        }
    }
    public virtual void In_DissMiss()
    {
        var state = Fsm.currentState;
        // Only a popup in BRING_IN can be dismissed, so repeated calls do nothing.
        if (state == State.BRING_IN)
        {
            Fsm.ChangeState(State.DISS_MISS, On_Out_DissMiss);
            StartCoroutine(Co_DissMiss());
        }
    }


    //==========================================
    //  들어오고 사라지는 처리
    //==========================================
    IEnumerator Co_BringIn()
    {
        PUiSuperBlind.ins.BringIn(this.gameObject);
        if (UseBackKey)
        {
            // Keyed by the panel depth and removed in Co_DissMiss once the close animation ends.
            PBackKey.Ins.AddOnClose(Panel.depth, In_DissMissByCancelSystem);
        }

        // The body is parked at x = 100000 so it stays out of view during setup and the waiting
        // frame, until it is moved back below.
        Body.transform.localPosition = new UnityEngine.Vector3(100000f, 0, 0);
        On_BringInBefore();

        if (UseInOutAudio)
        {
            PUi.ins.PlayAudioUiOpen();
        }



        // Waits a frame only when a UiAnim exists, before the animation starts.
        if (UiAnim != null)
        {
            yield return null;
        }

        if (UseBackBlind)
        {
            UiBackBlind.Ins.InBringIn(Panel, In_DissMissByCancelSystem);
        }

        Body.transform.localPosition = Vector3.zero;
        if (UiAnim != null)
        {
            UiAnim.BringIn();
            // Uses an unscaled wait, so opening finishes even when Time.timeScale is 0.
            yield return new WaitForSecondsRealtime(UiAnim.BringInTime);
        }
        PUiSuperBlind.ins.DissMiss(this.gameObject);
        On_BringInEnd();
    }
    IEnumerator Co_DissMiss()
    {
        PUiSuperBlind.ins.BringIn(this.gameObject);

        On_DissMissBefore();

        if (UseInOutAudio)
        {
            PUi.ins.PlayAudioUiClose();
        }

        if (UseBackBlind)
        {
            UiBackBlind.Ins.InDissMiss(Panel);
        }

        if (UiAnim != null)
        {
            UiAnim.DissMiss();
            // A close time of zero skips the wait, so the popup deactivates in the same frame.
            if (UiAnim.DissMissTime > 0f)
            {
                yield return new WaitForSecondsRealtime(UiAnim.DissMissTime);
            }
        }

        if (UseBackKey)
        {
            PBackKey.Ins.RemoveOnClose(In_DissMissByCancelSystem);
        }
        PUiSuperBlind.ins.DissMiss(this.gameObject);
        // The object is deactivated before On_DissMissEnd, so that hook runs while the popup is
        // already inactive.
        gameObject.SetActive(false);
        On_DissMissEnd();
    }

    protected virtual void On_BringInEnd()
    {
    }

    protected virtual void On_BringInBefore()
    {
    }

    protected virtual void On_DissMissEnd()
    {

    }

    protected virtual void On_DissMissBefore()
    {

    }
    /// <summary>
    /// Called by the back key and the back blind; runs the cancel hook first and closes the popup
    /// only when CancelActionToDissMiss is set.
    /// </summary>
    protected void In_DissMissByCancelSystem()
    {
        On_CancelAndDissMiss();
        if (CancelActionToDissMiss)
        {
            In_DissMiss();
        }
    }



    protected virtual void On_Out_BringIn()
    {

        // Stops any transition coroutine still running on this popup.
        this.StopAllCoroutines();
    }

    protected virtual void On_Out_DissMiss()
    {
        this.StopAllCoroutines();
    }

    protected virtual void On_Destroy()
    {

    }

    protected virtual void On_CancelAndDissMiss()
    {
    }
    protected virtual void On_Awake()
    {
    }

}
