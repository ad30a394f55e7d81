/*
 * Runs queued UI steps in order. Next enqueues an action and a completion check. In_Play starts a
 * coroutine that calls each action, then polls its check every frame before taking the next. Input
 * is blocked through PUiSuperBlind for the whole run, keyed by this GameObject, so
 * PUiSuperBlind.Ready must run first. The state returns to STOP when the queue empties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public struct SequenceData
{
    public Action Func;
    public Func<bool> FuncEnd;
}

// 독특한 Delay 방식이 필요한 경우 사용.
public class UiSequence : MonoBehaviour
{
    public static UiSequence Ins { get; private set; }
    PFSM mFsm;

    public static void Ready() {
        if(Ins == null) {
            var go = new GameObject("UiSequence");
            go.transform.SetParent(PCore.ins.tn);
            Ins = go.AddComponent<UiSequence>();
            Ins.In_Initlize();
		}
    }

    public void In_Initlize() {
        if(mFsm != null)return;
        mFsm = gameObject.AddComponent<PFSM>();
        mFsm.ChangeState(State.INITLIZE);

        
    }

    Queue mPipe = new Queue();


    // 파심 시퀀스 단계 준비.
    public UiSequence Next(Action func, Func<bool> funcEnd) {
        var data = new SequenceData();
        data.Func = func;
        data.FuncEnd = funcEnd;
        mPipe.Enqueue(data);
        return this;// this 리턴하여 꼬리잡기 가능.
    }

    // 시퀀스 재생
    public void In_Play() {
        var state = mFsm.currentState;
        switch(state) {
            case State.INITLIZE:
            case State.STOP:
            // While already PLAY, further In_Play calls are ignored. Steps queued during a run are
            // still played, because the loop rechecks the queue.
            mFsm.ChangeState(State.PLAY, StopAllCoroutines);
            StartCoroutine(Co_Play());
            break;
        }
    }

    IEnumerator Co_Play() {
        PUiSuperBlind.ins.BringIn(gameObject);

        while(mPipe.Count > 0) {
            var data = (SequenceData)mPipe.Dequeue();

            data.Func();

            while(data.FuncEnd() == false) {
                yield return null;
            }
        }

        PUiSuperBlind.ins.DissMiss(gameObject);
        In_Stop();
    }

    public void In_Stop() {
        var state = mFsm.currentState;
        switch(state) {
            case State.PLAY:
            mFsm.ChangeState(State.STOP);
            break;
        }
    }
}
