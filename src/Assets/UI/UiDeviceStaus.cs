/*
 * Animated show and hide panel that raises a blocking overlay during each transition. Both
 * transitions hand StopAllCoroutines to the FSM change, then start a routine that raises the
 * overlay, plays the clip, waits its length in real time and lowers the overlay. The object stays
 * active after DissMiss; the routine only plays the clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiDeviceStaus : MonoBehaviour
{
    public static UiDeviceStaus ins { get; private set; }

    public PAnimRoot m_animRoot;

    public Transform body;
    
    /// <summary>
    /// Body on and animation initialized, then the root is turned off so the panel starts hidden.
    /// </summary>
    private void Awake()
    {
        ins = this;
        body.gameObject.SetActive(true);
        m_animRoot.Initlize();
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    FSM mFsm = new FSM();

    /// <summary>
    /// The object is activated before StartCoroutine because Unity cannot start a coroutine on an
    /// inactive GameObject.
    /// </summary>
    public void In_BringIn()
    {
        if (mFsm.currentState != State.BRING_IN)
        {
            gameObject.SetActive(true);
            mFsm.ChangeState(State.BRING_IN, StopAllCoroutines);
            StartCoroutine(Co_BringIn());
        }
    }

    IEnumerator Co_BringIn()
    {
        PUiSuperBlind.ins.BringIn(gameObject);

        m_animRoot.Play("BringIn");
        yield return new WaitForSecondsRealtime(m_animRoot.GetLength("BringIn"));
        PUiSuperBlind.ins.DissMiss(gameObject);
    }

    public void In_DissMiss()
    {
        if (mFsm.currentState != State.DISS_MISS)
        {
            mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
            StartCoroutine(Co_DissMiss());
        }
    }

    IEnumerator Co_DissMiss()
    {
        PUiSuperBlind.ins.BringIn(gameObject);
        m_animRoot.Play("DissMiss");
        
        yield return new WaitForSecondsRealtime(m_animRoot.GetLength("DissMiss"));
        PUiSuperBlind.ins.DissMiss(gameObject);
    }
}
