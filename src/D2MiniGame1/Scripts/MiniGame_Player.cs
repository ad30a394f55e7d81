/*
 * Moves the player right while each mouse button press flips vertical thrust between up and down.
 * Ready spawns one instance under the mini game. MiniGame1 then calls Initlize, SetLimit and
 * MovePositionForStart, and In_Play enables Update, which integrates velocity each frame and
 * clamps height to the limits. Kill destroys the object, and OnDestroy clears the static instance
 * so the next Ready spawns a fresh one.
 */
using UnityEngine;

public class MiniGame_Player : MonoBehaviour {
    public static MiniGame_Player ins { get; private set; }
    public Vector3 velocity = new Vector3(4,0,0);

    public float maxVelocityX = 14f;
    public float accelerationX = 12f;//x축 무조건적 가속 가속도.
    public float accelerationY = 3f;
    public float maxSpeedY = 15;

    public float maxVelocityY = 10f;
    Transform myTn;
    FSM fsm = new FSM();

    /// <summary>
    /// Starts pointing down; each flip negates y, so it is always (0, 1, 0) or (0, -1, 0).
    /// </summary>
    Vector3 direction = -Vector3.up;

    public RotationByMove rotationByMove;
    public TrailRenderer myTrailRenderer;

    public Transform m_faceHolder;
    GameObject m_face;
    public Transform shipTransform;

    float limitTop;
    float limitBottom;
    /// <summary>
    /// Grows by accelerationY per second up to maxSpeedY, and this code never resets it, so
    /// vertical thrust keeps strengthening.
    /// </summary>
    public float speedY;//y축 으로 가속도가 얼마나 붙는지.

    //초기화 함수. 
    internal static void Ready() {
        if (ins != null) { return; }
        ins = PUtil.InstanceGameObject("MiniGame/MiniGame_Player", MiniGame1.ins.transform)
            .GetComponent<MiniGame_Player>();
    }

    private void OnDestroy() {
        if(ins == this) {
            ins = null;
        }
    }

    private void Awake() {
        myTn = transform;
        this.enabled = false;
    }

    internal void In_Play() {
        if(fsm.currentState != State.PLAY) {
            fsm.ChangeState(State.PLAY, Out_Play);
            VelocityZero();
            TrailRenderOn(true);
            rotationByMove.Play();
            this.enabled = true;
        }
    }

    private void VelocityZero() {        this.velocity = Vector3.zero;
    }

    private void TrailRenderOn(bool v) {        myTrailRenderer.gameObject.SetActive(v);
        myTrailRenderer.Clear();
    }

    internal void Initlize(int _charId) {
        AdjustScaleForDirection();
        ChangeFace(_charId);
        ChangeScale(_charId);
    }

    private void ChangeScale(int _charId) {
        // The bear character or a pending big-size flag gives scale 4 instead of 1.5.
        if (MiniGame1.IsNextPlayerToBigSize() || _charId == Const.CHAR_INDEX_13_BEAR) {
            this.transform.localScale = new Vector3(4.0f, 4.0f, 1);
        } else {//기본
            this.transform.localScale = new Vector3(1.5f, 1.5f, 1);
        }
    }

    private void ChangeFace(int _charId) {
        if(m_face != null) {
            // Removed immediately so the old face is gone before the new one goes into the same
            // holder.
            DestroyImmediate(m_face);
        }
        m_face = GameResources.Instantiate_Minigame_Face(_charId, m_faceHolder);
    }

    private void AdjustScaleForDirection() {
        if (direction.y > 0) {
            shipTransform.localScale = new Vector3(1, 1, 1);
        } else {
            shipTransform.localScale = new Vector3(-1, 1, 1);
        }
    }

    private void Out_Play() {
        this.rotationByMove.Stop();
        this.enabled = false;
    }

    internal void MovePositionForStart() {
        Vector3 temp = this.transform.localPosition;
        temp.x -= 12;
        this.transform.localPosition = temp;
    }

    internal void SetLimit(float t, float b) {
        limitTop = t;
        limitBottom = b;
    }

    internal float localX {
        get {
            return myTn.localPosition.x;
        }
    }

    void Update() {
        //at kill.
        if (Time.timeScale == 0) { return; }
        if (Input.GetMouseButtonDown(0)) {
            ChangeDrection(-direction.y);
        }

        // For example, with speedY 3 pointing down and deltaTime 0.02, velocity.y drops by 0.06
        // this frame, while velocity.x gains 0.24 from accelerationX 12, capped at 14.
        this.velocity += this.direction * this.speedY * Time.deltaTime;
        this.velocity.x += this.accelerationX * Time.deltaTime;

        this.speedY += this.accelerationY * Time.deltaTime;
        this.speedY = Mathf.Clamp(this.speedY, 0, maxSpeedY);
        this.velocity.y = Mathf.Clamp(this.velocity.y, -this.maxVelocityY, this.maxVelocityY);
        this.velocity.x = Mathf.Clamp(this.velocity.x, 0, this.maxVelocityX);
        //移動
        this.transform.localPosition += this.velocity * Time.deltaTime;

        // Only the position is clamped, and velocity.y keeps its value at the edge, so after a
        // flip the player takes time to reverse away.
        LimitPosition();
    }

    public void ChangeDirection() { ChangeDrection(-direction.y); }

    private void ChangeDrection(float v) {
        direction.y = v;
        AdjustScaleForDirection();
    }

    void LimitPosition() {
        Vector3 temp = transform.localPosition;
        temp.y = Mathf.Clamp(temp.y, this.limitBottom, this.limitTop);
        this.transform.localPosition = temp;
    }

    internal void Kill() {
        Destroy(gameObject);
    }
}
