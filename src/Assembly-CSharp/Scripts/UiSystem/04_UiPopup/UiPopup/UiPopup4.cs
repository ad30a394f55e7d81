/*
 * Opens and closes a popup as a chain of steps run by an Updater rather than by coroutines.
 * In_BringIn and In_DissMiss switch the FSM state, passing an exit callback that clears the
 * Updater. Each step then calls Updater.Next to schedule the following step, either on a later
 * frame or after a clip's length. The steps show or hide the body, register or remove the back
 * key, bring in the back blind, and cover the transition with PUiSuperBlind when useSuperBlind is
 * set. Awake needs m_body and m_animRoot assigned, because it uses both without null checks.
 */
using UnityEngine;
using DG.Tweening;

public class UiPopup4 : MonoBehaviour
{
	private FSM mFsm = new FSM();
	public bool useSuperBlind = true;
	public bool useBackKey = true;
	public bool useBackBlind = true;
	public bool isBackKeyToDissMiss = true;
	public bool useInOutAudio = true;
    public UIPanel m_panel;
    public Transform m_body;
    public PAnimRoot m_animRoot;

    //===========================================================================//
    // 유니티 함수...!!!
    //===========================================================================//

    void Awake()
    {
		m_gameObejct = gameObject;
		m_tranform = transform;
        m_body.gameObject.SetActive(true);
        // Any "Initlize" clip is played in Awake, putting the popup into its starting pose before
        // it is hidden.
        m_animRoot.Initlize();
        if(m_animRoot.Has("Initlize"))
        {
            m_animRoot.Play("Initlize");
        }
        m_gameObejct.AddComponent<PPopupSystem>();
		// The step scheduler used by every transition below; it is kept in m_updater.
		m_updater = m_gameObejct.AddComponent<Updater>();
        On_Awake();
        m_body.gameObject.SetActive(false);
        // Both the body and the root end up inactive; BringIn_00 reactivates the body once the
        // root is shown.
        m_gameObejct.SetActive(false);
    }

    void OnDestroy()
    {
        On_Destroy();
    }


    /// <summary>
    /// 애니메이션와 BackKey 설정을 해줍니다. 페이드 과정동안에 정보를 가공합니다.
    /// </summary>
    public void In_BringIn()
    {
        // Opening is ignored only while already in BRING_IN, so it can interrupt a dismiss.
        if (mFsm.currentState == State.BRING_IN)
        {
            return;
        }
        mFsm.ChangeState(State.BRING_IN, Out_BringIn);
		// The body stays hidden for the frame in which the root turns on, and BringIn_00 then
		// shows it off-screen.
		m_body.gameObject.SetActive(false);
		gameObject.SetActive(true);
		if(useSuperBlind)
		{
            PUiSuperBlind.ins.BringIn(gameObject);
		}
		// Next without a delay runs BringIn_00 on a later Updater Update.
		m_updater.Next(BringIn_00);
    }
	private void BringIn_00()
	{
        if (useBackKey)
        {
            PBackKey.Ins.AddOnClose(m_panel.depth, In_DissMissByCancelSystem);
        }
		m_body.gameObject.SetActive(true);
		// Parked at x = 100000 until BringIn_01 moves it back, so it is not seen before the clip
		// starts.
		m_body.localPosition = new Vector3(100000f, 0f, 0f);
		if (useInOutAudio)
		{
            PUi.ins.PlayAudioUiOpen();
		}
        On_BringInBefore();
		m_updater.Next(BringIn_01);
	}
	private void BringIn_01()
	{
		if (useBackBlind)
		{
            UiBackBlind.Ins.InBringIn(m_panel, In_DissMissByCancelSystem);
		}
		m_body.localPosition = Vector3.zero;
		m_animRoot.Play("BringIn");
		// BringIn_02 fires once the clip length has passed in real time, for example 0.25 s after
		// this call for a 0.25 s clip.
		m_updater.Next(BringIn_02, m_animRoot.GetLength("BringIn"));
	}

	private void BringIn_02()
	{
		if (useSuperBlind)
		{
            PUiSuperBlind.ins.DissMiss(gameObject);
		}
		On_BringInEnd();
	}
	private void Out_BringIn()
	{
		// Drops any pending step, so an interrupted transition does not continue.
		m_updater.Clear();
	}


    public virtual void In_DissMiss()
    {
        // Any state except DISS_MISS may start a dismiss, including the starting state before any
        // bring-in.
        if (mFsm.currentState == State.DISS_MISS)
        {
            return;
        }
        mFsm.ChangeState(State.DISS_MISS, Out_DissMiss);
        DissMiss_00();
    }
	private void DissMiss_00()
	{
		// Reactivates the object so the close clip can play even if the popup was hidden.
		m_gameObejct.SetActive(true);
		if (useSuperBlind)
		{
            PUiSuperBlind.ins.BringIn(gameObject);
		}
        On_DissMissBefore();
		if (useInOutAudio)
		{
            PUi.ins.PlayAudioUiClose();
		}
		if (useBackBlind)
		{
            UiBackBlind.Ins.InDissMiss(m_panel);
		}
		m_animRoot.Play("DissMiss");
		// DissMiss_01 runs after the clip length; a zero length still waits for the next Updater
		// Update.
		m_updater.Next(DissMiss_01, m_animRoot.GetLength("DissMiss"));
	}
	private void DissMiss_01()
	{
		if (useBackKey)
		{
            PBackKey.Ins.RemoveOnClose(In_DissMissByCancelSystem);
		}
		if (useSuperBlind)
		{
            PUiSuperBlind.ins.DissMiss(gameObject);
		}
		// The object is already inactive when On_DissMissEnd runs.
		gameObject.SetActive(false);
        On_DissMissEnd();
	}

	private void Out_DissMiss()
	{
		m_updater.Clear();
	}

    protected virtual void On_BringInEnd() { }
    protected virtual void On_BringInBefore() { }
    protected virtual void On_DissMissEnd() { }
    protected virtual void On_DissMissBefore() { }
    protected void In_DissMissByCancelSystem()
    {
        PUi.ins.PlayAudioClick();
        On_CancelAndDissMiss();
        // The cancel hook runs first; the popup closes only when isBackKeyToDissMiss is set.
        if (isBackKeyToDissMiss)
        {
            In_DissMiss();
        }
    }
    protected virtual void On_Destroy() { }
	protected virtual void On_CancelAndDissMiss() { }
	protected virtual void On_Awake() { }
	protected GameObject m_gameObejct;
	protected Transform m_tranform;
    /// <summary>
    /// Added in Awake; the steps above assume it exists.
    /// </summary>
    private Updater m_updater;
}
