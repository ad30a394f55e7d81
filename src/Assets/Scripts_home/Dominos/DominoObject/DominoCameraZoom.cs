/*
 * Zooms the game camera in as the combo grows and eases it toward the chosen size. In_Initlize
 * acts only from the NONE state: it records the camera's current orthographic size as the base and
 * disables the component. ChangedCombo picks a target as a fraction of that base and enters PLAY.
 * PLAY enables LateUpdate, which eases the camera with SmoothDamp and drops to STOP once the
 * target is reached.
 */
using DG.Tweening;
using UnityEngine;

public class DominoCameraZoom : MonoBehaviour
{

    public static DominoCameraZoom Ins { get; private set; }


    PFSM fsm;
    /// <summary>
    /// Base size that every zoom target scales; the 9.6 default is replaced in In_Initlize.
    /// </summary>
    float mOriginalCameraSize = 9.6f;
    float mTargetSize = 9.6f;

    float mZoomSpeed = 0.5f;

    private float mBackupSize;

    private void Awake()
    {
        Ins = this;
        fsm = gameObject.AddComponent<PFSM>();
    }


    private void OnDestroy()
    {
        if (Ins == this)
        {
            Ins = null;
        }
        fsm.ForceOut();
    }
    public void In_Initlize()
    {

        if (fsm.currentState == State.NONE)
        {

            fsm.ChangeState(State.INITLIZE);

            mOriginalCameraSize = PGameCam.Ins.Cam.orthographicSize;
            enabled = false;
        }
    }

    public void ChangedCombo(int combo)
    {
        // Each band of five combos takes another 5 percent off the base, ending at 75 percent from
        // combo 26 up; with a base of 9.6, combo 12 gives 8.64.
        if (combo < 6)
        {
            mTargetSize = mOriginalCameraSize;
        }
        else if (combo < 11)
        {
            mTargetSize = mOriginalCameraSize * 0.95f;
        }
        else if (combo < 16)
        {
            mTargetSize = mOriginalCameraSize * 0.9f;
        }
        else if (combo < 21)
        {
            mTargetSize = mOriginalCameraSize * 0.85f;
        }
        else if (combo < 26)
        {
            mTargetSize = mOriginalCameraSize * 0.8f;
        }
        else
        {
            mTargetSize = mOriginalCameraSize * 0.75f;
        }
        In_Play();
    }

    public void In_Play()
    {
        // Only INITLIZE and STOP start playing; a call during PLAY leaves the running ease alone,
        // and it picks up the new target on the next frame.
        switch (fsm.currentState)
        {
            case State.INITLIZE:
            case State.STOP:
                fsm.ChangeState(State.PLAY, StopAllCoroutines);
                enabled = true;
                break;
        }
    }
    internal void BackupCurrentSize()
    {
        // Saves the target rather than the camera's current size; SetTargetSizeByBackup restores
        // it but does not enter PLAY by itself.
        mBackupSize = mTargetSize;
    }

    public void In_Stop()
    {
        switch (fsm.currentState)
        {
            case State.PLAY:
                fsm.ChangeState(State.STOP);
                enabled = false;
                break;
        }
    }

    internal void SetOriginalSize(bool _now)
    {
        if (_now)
        {
            PGameCam.Ins.Cam.orthographicSize = mOriginalCameraSize;
        }
        else
        {
            mTargetSize = mOriginalCameraSize;
        }
    }
    private void LateUpdate()
    {
        PGameCam.Ins.Cam.orthographicSize = Mathf.SmoothDamp(PGameCam.Ins.Cam.orthographicSize, mTargetSize, ref mDampVelocity, mZoomSpeed);

        // Reaching the target exactly switches to STOP, which disables the component until the
        // next In_Play.
        if (PGameCam.Ins.Cam.orthographicSize == mTargetSize)
        {
            In_Stop();
        }
    }

    private float mDampVelocity;



    internal void SetTargetSizeByBackup()
    {
        mTargetSize = mBackupSize;
    }
}
