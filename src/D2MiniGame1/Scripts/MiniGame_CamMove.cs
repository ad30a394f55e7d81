/*
 * Each LateUpdate, moves a follow point after the player, smoothed and clamped to a rectangle, and
 * copies its world position onto the game camera. Initlize must run before SetPos or LateUpdate,
 * since it caches the camera and player transforms. The component stays disabled until In_Play.
 */
using UnityEngine;

public class MiniGame_CamMove : MonoBehaviour {
public static MiniGame_CamMove ins { get; private set; }
    public Vector3 offset = new Vector3(5,0,0);

    Transform targetCam;
    Transform targetPlayer;

    Transform myTn;

    FSM fsm = new FSM();

    Vector3 moveVelocity;

    public Vector3 limitMin = new Vector3(0, -10, 0);//리미트.
    public Vector3 limitMax = new Vector3(100, 10, 0);//리미트.
    //초기화 함수. 
    private void Awake() {
        ins = this;
        this.enabled = false;
    }

    public void Initlize() {
        myTn = transform;
        targetCam = PGameCam.Ins.transform;
        targetPlayer = MiniGame_Player.ins.transform;

    }
    void OnDestroy() {
        if(ins == this){
            ins = null;
        }
    }

    /// <summary>
    /// Places the point at once, without smoothing, for the start of a round.
    /// </summary>
    internal void SetPos(Transform tn) {        myTn.localPosition = tn.localPosition + offset;
        SyncCamPos();
    }

    internal void In_Play() {
        if(fsm.currentState != State.PLAY) {
            fsm.ChangeState(State.PLAY, Out_Play);
            this.enabled = true;
        }
    }

    internal void In_Stop() {
        if(fsm.currentState != State.STOP) {
            fsm.ChangeState(State.STOP);
            this.enabled = false;
        }
    }

    void LateUpdate() {

        Vector3 target = targetPlayer.localPosition + offset;//목표.
        target.x = Mathf.Clamp(target.x, limitMin.x, limitMax.x);
        target.y = Mathf.Clamp(target.y, limitMin.y, limitMax.y);
        target.z = 0;
        // A 0.3 second smoothing time, with moveVelocity carried between frames, makes the camera
        // ease instead of jump.
        myTn.localPosition = Vector3.SmoothDamp(myTn.localPosition,target,ref moveVelocity,0.3f);

        SyncCamPos();

    }

    internal void SetEndPos(float v) {        limitMax.x = v;
    }

    void SyncCamPos() {        targetCam.position = myTn.position;
    }

    private void Out_Play() {        this.enabled = false;
    }
}
