/*
 * Shared dimming blind for stacked popups. Each popup registers its UIPanel and touch callback,
 * and the blind panel stays DEPTH_INTERVAL below the highest registered panel. A PFSM tracks
 * bringing in versus dismissing. The first registration activates and fades in; removing the last
 * fades out and deactivates. Touches go only to the top panel's callback.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BackBlindData
{
    public UIPanel Panel;
    public Action OnTouch;
}

public class UiBackBlind : MonoBehaviour {
    public static UiBackBlind Ins { get; private set; }
    PFSM mFsm;
    List<BackBlindData> mBlindList = new List<BackBlindData>();
    Tweener mTwn;
    public AnimatedAlpha mBlindAlpha;
    BackBlindData mLastBlindData;

    public UIPanel mUiPanel;
	const int DEPTH_INTERVAL = 2;

    /// <summary>
    /// Awake runs inside Instantiate, so the copy made by Ready already has its PFSM and is hidden
    /// before Ready returns.
    /// </summary>
    void Awake() {
        Ins = this;
        mFsm = gameObject.AddComponent<PFSM>();
        gameObject.SetActive(false);
    }

    public static void Ready() {
        if(Ins == null) {
            Ins = Instantiate(Resources.Load<GameObject>("PUI/UiBackBlind"), PUiRoot.Ins.transform).GetComponent<UiBackBlind>();
            
        }
    }

    void OnDestroy() {
        if (Ins == this){
            Ins = null;
        }
        mFsm.ForceOut();
    }

    public void InBringIn(UIPanel panel, Action onTouch) {
        var state = mFsm.currentState;
        switch(state) {
            case State.NULL:
            case State.DISS_MISS:
            // 바로 튀어 오르듯
            mFsm.ChangeState(State.BRING_IN, StopAllCoroutines);
            AddPanel(panel, onTouch);
            // 전체가 꺼진 상태니 켜줌.
            gameObject.SetActive(true);
            PlayBringInAnimation();
            break;
            case State.BRING_IN:
            AddPanel(panel, onTouch);
            break;
        }
    }
    void PlayBringInAnimation() {
        // 마무리
        PUtil.KillTween(ref mTwn);
        mBlindAlpha.alpha = 0f;
        mTwn = DOVirtual.Float(0f, 1f, 0.4f, OnChangedAlpha)
            .SetEase(Ease.Linear)
            .SetUpdate(true);
    }

    void PlayDissMissAnimation() {
        // 마무리
        PUtil.KillTween(ref mTwn);
        mTwn = DOVirtual.Float(1f, 0f, 0.2f, OnChangedAlpha)
            .SetEase(Ease.Linear)
            .SetUpdate(true)
            .OnComplete(FinishDissMiss);
    }

    void FinishDissMiss() {
        gameObject.SetActive(false);
    }

    void OnChangedAlpha(float alpha) {
        mBlindAlpha.alpha = alpha;
    }

     void RevPanel(UIPanel panel) {
        var data = FindInList(panel);
        if(data == null)return;

        mBlindList.Remove(data);

        // 마지막 놈을 지울 경우 차지한 인스턴스가 바뀌었을 수 있음.
        if(mLastBlindData == data) {
            // 뒤가 있나 가장 높은 놈 찾기
            mLastBlindData = null;
            // Only a strictly greater depth replaces the pick, so ties keep the earliest entry. If
            // the list is now empty, mLastBlindData stays null and AdjustDepth returns before
            // reading it.
            int depth = int.MinValue;
            for(int i = 0; i < mBlindList.Count; ++ i) {
                var blind = mBlindList[i];
                int cDepth = blind.Panel.depth;
                if(cDepth > depth) {
                    // 새로 높은 놈 찾았음.
                    depth = cDepth;
                    mLastBlindData = mBlindList[i];
                }
            }

            // 새로 찾아진 놈 depth에 맞추어 설정.
            AdjustDepth();
        }
    }

    BackBlindData FindInList(UIPanel panel) {
        for(int i =0; i <mBlindList.Count; ++ i) {
            if(mBlindList[i].Panel == panel) {
                return mBlindList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The whole list is rescanned after adding. The same panel added twice makes two entries, and
    /// RevPanel removes only the first match.
    /// </summary>
    void AddPanel(UIPanel panel, Action onTouch) {
        var data = new BackBlindData();
        data.Panel = panel;
        data.OnTouch = onTouch;
        int depth = int.MinValue;
        mBlindList.Add(data);
        for(int i = 0; i < mBlindList.Count; ++ i) {
            var blind = mBlindList[i];
            int cDepth = blind.Panel.depth;
            if(cDepth > depth) {
                // 새로 높은 놈 찾았음.
                depth = cDepth;
                mLastBlindData = mBlindList[i];
            }
        }

        // 마지막 위치 초기화
        AdjustDepth();
    }

    int LastBlindDepth {
        get {
            // Example: a top panel at depth 10 puts the blind at depth 8.
            return mLastBlindData.Panel.depth - DEPTH_INTERVAL;
        }
    }

    public void AdjustDepth() {
        if(mBlindList.Count == 0) {
            return;
        }

        // Render queue follows depth from 3000, so depth 8 gives queue 3008.
        if(mUiPanel.depth == LastBlindDepth)return;
        mUiPanel.depth = LastBlindDepth;
        mUiPanel.startingRenderQueue = 3000 + LastBlindDepth;
    }
    public void InDissMiss(UIPanel panel) {
        var state = mFsm.currentState;
        switch(state) {
            case State.BRING_IN:
            RevPanel(panel);
            // The state change and fade-out happen only once the last panel is gone, and
            // FinishDissMiss then deactivates the object. In any state other than BRING_IN the
            // call does nothing.
            if(mBlindList.Count == 0) {
                mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
                PlayDissMissAnimation();
            }
            break;
        }
    }

    /// <summary>
    /// Does nothing when no panel is registered.
    /// </summary>
    public void BtnClose() {
        if(mLastBlindData != null) {
            if(mLastBlindData.OnTouch != null)
                mLastBlindData.OnTouch();
        }
    }

}
