/*
 * Opens and closes a popup with coroutines gated by an FSM, playing the "BringIn" and "DissMiss"
 * clips of a PAnimRoot. Compared with an immediate open, Co_BringIn waits for the end of the first
 * frame before calling On_BringInBefore, then waits one more frame before the body moves on
 * screen. PUiSuperBlind covers the object during each transition. The back-key handler and back
 * blind are added on open and taken away on close. Reset fills the body, panel and anim-root
 * references in the editor, while GetBody and GetPanel fall back to lookups at runtime.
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
public class UiPopup3 : MonoBehaviour
{
    /// <summary>
    /// Assigned in the field initializer, so state checks work from construction on.
    /// </summary>
    private FSM mFsm = new FSM();
    public bool UseBackKey = true; // 해당 Panel에서 BackKey를 사용할지 (false일경우 타 UiPopup까지는 전달되지 않음)
    public bool UseBackBlind = true;
    public bool CancelActionToDissMiss = true;
    public bool UseInOutAudio = true;


    public Transform mBody;
    public PAnimRoot animRoot;
    public UIPanel mPanel;

    // ######################################
    // Public Func
    // ######################################
    void Awake()
    {
        GetBody().gameObject.SetActive(true);
        if (animRoot != null)
        {
            // The anim root is initialized before On_Awake and before the object is deactivated.
            animRoot.Initlize();
        }
        On_Awake();
        gameObject.SetActive(false);
        gameObject.AddComponent<PPopupSystem>();
    }

    void OnDestroy()
    {
        On_Destroy();
    }

    public Transform GetBody()
    {
        if (mBody == null)
        {
            // Uses the first child; GetChild throws when there are no children.
            mBody = transform.GetChild(0).transform;
        }
        return mBody;
    }

    /// <summary>
    /// Unity calls this in the editor when the component is added or reset; it fills only
    /// references that are still empty, and searches children including inactive ones.
    /// </summary>
    void Reset()
    {
        if (mBody == null)
        {
            mBody = transform.GetChild(0).transform;
        }
        if (mPanel == null)
        {
            // Reset searches children, while GetPanel at runtime looks only on this object.
            mPanel = GetComponentInChildren<UIPanel>(true);

        }
        if (animRoot == null)
        {
            animRoot = GetComponentInChildren<PAnimRoot>(true);
        }


    }
    public UIPanel GetPanel()
    {
        if (mPanel == null)
        {
            mPanel = gameObject.GetComponent<UIPanel>();
        }

        return mPanel;
    }

    public bool CanBringInState()
    {
        // Any state other than BRING_IN allows opening again.
        return mFsm.currentState != State.BRING_IN;
    }

    public virtual void In_BringIn()
    {
        if (CanBringInState())
        {
            mFsm.ChangeState(State.BRING_IN, On_Out_BringIn);
            // Activated first, since a coroutine cannot start on an inactive GameObject.
            gameObject.SetActive(true);
            StartCoroutine(Co_BringIn());
        }
    }
    public virtual void In_DissMiss()
    {
        var state = mFsm.currentState;
        // Dismissing needs the BRING_IN state, so a second call does nothing.
        if (state == State.BRING_IN)
        {
            mFsm.ChangeState(State.DISS_MISS, On_Out_DissMiss);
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
            PBackKey.Ins.AddOnClose(GetPanel().depth, In_DissMissByCancelSystem);
        }

        // Kept at x = 100000 through both waiting frames so the body is not seen before the clip
        // starts.
        GetBody().transform.localPosition = new UnityEngine.Vector3(100000f, 0, 0);


        if (UseInOutAudio)
        {
            PUi.ins.PlayAudioUiOpen();
        }


        // Setup runs after this frame has rendered; the extra null wait below adds one more frame
        // before the back blind and body move.
        yield return new WaitForEndOfFrame();

        On_BringInBefore();
        yield return null;

        if (UseBackBlind)
        {
            UiBackBlind.Ins.InBringIn(GetPanel(), In_DissMissByCancelSystem);
        }

        GetBody().transform.localPosition = Vector3.zero;
        if (animRoot != null)
        {
            animRoot.Play("BringIn");
            // Unscaled wait of the clip length, so the wait still ends with Time.timeScale at 0.
            yield return new WaitForSecondsRealtime(animRoot.GetLength("BringIn"));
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
            UiBackBlind.Ins.InDissMiss(GetPanel());
        }

        if (animRoot != null)
        {
            animRoot.Play("DissMiss");
            var length = animRoot.GetLength("DissMiss");
            // Skips the wait when the clip has no length, closing in the same frame.
            if (length > 0f)
            {
                yield return new WaitForSecondsRealtime(length);
            }
        }

        if (UseBackKey)
        {
            // Removed only after the close clip, matching the add in Co_BringIn.
            PBackKey.Ins.RemoveOnClose(In_DissMissByCancelSystem);
        }
        PUiSuperBlind.ins.DissMiss(this.gameObject);
        // The popup is inactive by the time On_DissMissEnd runs.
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
    protected void In_DissMissByCancelSystem()
    {
        // Plays the click sound before the cancel hook, whether or not the popup then closes.
        PUi.ins.PlayAudioClick();
        On_CancelAndDissMiss();
        if (CancelActionToDissMiss)
        {
            In_DissMiss();
        }
    }



    protected virtual void On_Out_BringIn()
    {

        // Stops whichever transition coroutine is running.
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
