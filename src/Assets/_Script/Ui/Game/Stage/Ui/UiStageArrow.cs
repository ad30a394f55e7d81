/*
 * Drives the left and right chapter arrows through a static instance. In_BringIn plays the entry
 * clip, subscribes to the stage pack's onCenter event and sets the arrows at once. In_DissMiss
 * plays the exit clip, unsubscribes, and deactivates the object after the clip's length.
 * UpdateArrow asks UiGameStagePack whether the first or last chapter is current and plays show or
 * hide clips to match. The buttons move the pack and refresh the arrows straight away.
 */
using System.Collections;
using UnityEngine;


public class UiStageArrow : MonoBehaviour {

    public static UiStageArrow ins { get; private set; }

    public Transform body;
    public UAnimRoot animRoot;
    public XAnimRoot xanimRoot;

    private void Awake() {
        ins = this;
        body.gameObject.SetActive(true);
        animRoot.Initlize();
        xanimRoot.Initlize();
        gameObject.SetActive(false);
    }
    private void OnDestroy() {
        if (ins == this)
            ins = null;
    }

    #region Ui In_State--DISS_MISS

    FSM mFsm = new FSM();

    public void In_BringIn() {
        // This accepts a bring-in from any state except BRING_IN, including mid-dismiss. Unlike
        // In_DissMiss, it passes no callback to ChangeState.
        if (mFsm.currentState != State.BRING_IN) {
            mFsm.ChangeState(State.BRING_IN, null);
            gameObject.SetActive(true);
            animRoot.Play("BringIn");
            AddEvent();
            // true selects the Left_Hide_Now or Right_Hide_Now clips instead of Left_Hide or
            // Right_Hide when an edge chapter is current.
            UpdateArrow(true);
        }
    }

    public void In_DissMiss() {
        if (mFsm.currentState != State.DISS_MISS) {
            mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
            StartCoroutine(Co_DissMiss());
        }
    }

    IEnumerator Co_DissMiss() {
        animRoot.Play("DissMiss");
        // The handler is removed before the wait, so centring events play no arrow clips during
        // the exit clip.
        RevEvent();
        yield return new WaitForSecondsRealtime(animRoot.GetLength("DissMiss"));
        gameObject.SetActive(false);
    }
    #endregion


    bool mAddedEvent;

    /// <summary>
    /// The flag keeps at most one OnCenterChanged subscription; RevEvent mirrors it, so removal
    /// happens only after an add.
    /// </summary>
    void AddEvent() {
        if (mAddedEvent == false) {
            mAddedEvent = true;
            UiGameStagePack.ins.GetCenterOnChild().onCenter += OnCenterChanged;
        }
    }

    void RevEvent() {
        if (mAddedEvent == true) {
            mAddedEvent = false;
            UiGameStagePack.ins.GetCenterOnChild().onCenter -= OnCenterChanged;
        }
    }

    private void OnCenterChanged(GameObject centeredObject) {
        UpdateArrow();
    }
    /// <summary>
    /// UpdateArrow runs right after MoveLeft, in addition to any onCenter callback while
    /// subscribed.
    /// </summary>
    public void BtnLeft() {
        UiGameStagePack.ins.MoveLeft();
        UpdateArrow();
    }

    /// <summary>
    /// A middle chapter shows both arrows, the first chapter hides the left and shows the right,
    /// and the last chapter hides the right and shows the left. Example: when a chapter is both
    /// first and last, the first test fails and the second branch runs, so the left arrow hides and
    /// the right arrow shows.
    /// </summary>
    void UpdateArrow(bool _hideNow = false) {
        if (UiGameStagePack.ins.IsLastChapter() == false && UiGameStagePack.ins.IsFirstChapter() == false) {
            xanimRoot.Play("Right_Show");
            xanimRoot.Play("Left_Show");
        }
        else if (UiGameStagePack.ins.IsFirstChapter()) {
            if (_hideNow == false) {
                xanimRoot.Play("Left_Hide");
            }
            else {
                xanimRoot.Play("Left_Hide_Now");
            }
            xanimRoot.Play("Right_Show");
        }
        else if (UiGameStagePack.ins.IsLastChapter()) {
            if (_hideNow == false) {
                xanimRoot.Play("Right_Hide");
            }
            else {
                xanimRoot.Play("Right_Hide_Now");
            }
            xanimRoot.Play("Left_Show");
        }
    }

    public void BtnRight() {
        UiGameStagePack.ins.MoveRight();
        UpdateArrow();
    }
}
