/*
 * Singleton wrapper around the main game camera. It applies the aspect-ratio fit through a child
 * PCameraScissor, hit-tests screen points against 2D colliders, forwards follow requests to a
 * DominoObjectTracker, and forwards shake requests to two PShake layers. Initlize runs the fit
 * again and records the fitted size as originalOrthographic, which originalOrthographic_horizontal
 * scales by the screen aspect.
 */
using UnityEngine;

public class PGameCam : MonoBehaviour
{
    public static PGameCam Ins { get; private set; }
    public Transform mTn;
    public PCameraScissor cameraScissor;
    LayerMask mUiLayer;
    public DominoObjectTracker dominoObjectTracker;

    [Header("-수동연결-")]
    public PShake mShakeLayer1;
    public PShake mShakeLayer2;
    public Camera Cam;
    internal float originalOrthographic;
    public MiniGameCam miniGameCam;
    public Vector3 position
    {
        get
        {
            return mTn.position;
        }
        set
        {
            mTn.position = value;
        }
    }

    private void Awake()
    {
        Ins = this;
        mTn = transform;
        if (Cam == null)
            Cam = GetComponent<Camera>();

        // The culling mask is captured once here and reused as the layer filter for 2D touch
        // tests, so later mask changes do not affect them.
        mUiLayer = Cam.cullingMask;
    }

    internal void StopFollow() {
        dominoObjectTracker.Stop();
    }

    public void Initlize() {
        cameraScissor = GetComponentInChildren<PCameraScissor>();
        cameraScissor.AdjustSize();
        originalOrthographic = Cam.orthographicSize;
    }

    public bool IsTouch2D(Vector2 pos)
    {
        var world = Cam.ScreenToWorldPoint(pos);
        // An area whose two corners are the same point tests only the collider under that world
        // point.
        var t = Physics2D.OverlapArea(world, world, mUiLayer);
        if (t != null)
            return true;

        return false;
    }

    public Collider2D Touch2D(Vector2 pos) {
        var world = Cam.ScreenToWorldPoint(pos);
        return Physics2D.OverlapArea(world, world, mUiLayer);
    }

    private void OnDestroy()
    {
        if (Ins == this)
            Ins = null;
    }

    void OnChangedSizeToSmall(float _size)
    {
        Cam.orthographicSize = _size;
    }

    void OnChangedSizeToNormal(float _size)
    {
        Cam.orthographicSize = _size;
    }

    public void SetPosition(Vector3 _pos)
    {
        mTn.position = (_pos);
    }

    public void FollowDominoObject(PlayManager manager) {
        dominoObjectTracker.Play(manager);
    }

    public float originalOrthographic_horizontal {
        get {
            // Half-width of the fitted view: size 5 on a 1920x1080 screen gives about 8.89.
            return ((float)Screen.width / Screen.height) * originalOrthographic;
        }
    }

    public void ShakeCamera() {
        mShakeLayer1.ShakeScreen();
    }
    public void ShakeDominoHit() {
        mShakeLayer2.ShakeTouch();
    }
}
