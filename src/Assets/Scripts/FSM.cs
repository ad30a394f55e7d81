/*
 * Serializable plain-object state holder that tracks the previous, current and next State and runs
 * the current state's exit callback before switching. The static Get does not create an FSM; it
 * adds a PFSM component to the given object.
 */
using System;
using UnityEngine;

[Serializable]
public class FSM
{
    public static PFSM Get(GameObject _go, bool _debugPrint = false)
    {
        return _go.AddComponent<PFSM>();
    }

    public FSM()
    {
        preState = State.NULL;
        currentState = State.NULL;
        nextState = State.NULL;
    }
    public void ForceOut()
    {
    }

    public bool IsProcessEnd { get { return processState == State.STOP; } }
    public void SetProcessEnd()
    {
        processState = State.STOP;
    }



    [HideInInspector]public State preState;
    public State currentState;
    [HideInInspector]
    public State nextState;
    [HideInInspector]
    public State processState;
    private Action mOut;



    private bool mLockChangeState;

    public void ChangeState(State _nextState, Action _out = null)
    {
        // A ChangeState call made from inside the exit callback is ignored, so the outer
        // transition finishes with its own target.
        if (mLockChangeState)
            return;

        mLockChangeState = true;
        nextState = _nextState;
        if (mOut != null)
            mOut.Invoke();

        mLockChangeState = false;

        preState = currentState;
        currentState = _nextState;
        processState = State.PLAY;
        // The new callback is stored only after the old one has run, so each exit callback runs at
        // most once per transition.
        mOut = _out;
    }
}
