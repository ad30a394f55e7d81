/*
 * Runs the logo scene as a short state sequence. Start moves the PFSM from NULL to INITLIZE and
 * initializes UiLogo, then moves to LOGO_PLAY_LOGO. After 0.1 s, UiLogo.BringIn plays, and its
 * callback loads Title. Each step runs only from its expected state, so repeated calls are
 * ignored.
 */
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;
using System;

public class LogoScene : MonoBehaviour
{
    PFSM mFsm;

    public static LogoScene Ins { get; private set; }
    private void Awake()
    {
        Ins = this;
        mFsm = gameObject.AddComponent<PFSM>();
    }

    private void OnDestroy()
    {
        if (Ins == this)
        {
            Ins = null;
        }
        // ForceOut runs on every destroy, even when Ins already points to another instance.
        mFsm.ForceOut();
    }

    void Start()
    {
        In_Initlize();
    }

    void In_Initlize()
    {
        State _n = mFsm.currentState;
        if (_n == State.NULL)
        {
            mFsm.ChangeState(State.INITLIZE, StopAllCoroutines);
            Co_Initlize();
        }
    }

    void In_PlayLogo()
    {
        State _n = mFsm.currentState;
        if (_n == State.INITLIZE)
        {
            mFsm.ChangeState(State.LOGO_PLAY_LOGO, null);
            StartCoroutine(Co_PlayLogo());
        }
    }

    void Co_Initlize()
    {
        UiLogo.Ins.Initlize();
        In_PlayLogo();
    }

    IEnumerator Co_PlayLogo()
    {
        yield return new WaitForSeconds(0.1f);
        UiLogo.Ins.BringIn(() =>
        {
            SceneManager.LoadScene("Title", LoadSceneMode.Single);
        });
    }
}
