/*
 * Holds one block's configuration in the setting_ fields and turns it into scene objects:
 * AttachObject destroys the current domino object, builds a stick, empty or toy through
 * DominoResource according to setting_domino_type, and then rebuilds the land underneath. Packs
 * form a doubly linked chain through mPreviousPack and mNextPack, which DominoPipe fills in when
 * it places them. At play time Initlize must run first to set the owner, event hub and start
 * rotation. After that, one of the Hit methods fires the pack once, moves the land step from the
 * previous land to this one, may prepare the next pack, and raises onHitted.
 */
using DG.Tweening;
using System;
using UnityEngine;

/// <summary>
/// 1개의 블록을 구성하는 오브젝트들을 관리합니다.
/// </summary>
public class DominoPack : MonoBehaviour {
    /// <summary>
    /// Configuration read by AttachObject and AttachLand; the Setting_ methods below change several
    /// of these fields together, for example a stream type on a stick forces Stream land.
    /// </summary>
    [Header("-도미노 정보-")]
    public DominoType setting_domino_type = DominoType.Stick;
    public int setting_domino_stick_number = 1;
    public bool setting_domino_touchDomino = false;
    public StreamType setting_domino_streamType = StreamType.Null;
    public int setting_domino_toy_number = 1;

    [Header("-랜드 정보-")]
    public LandType setting_land_type = LandType.Normal;

    /// <summary>
    /// Captured in Initlize and exposed through StartRotation; it is not updated if the pack turns
    /// afterwards.
    /// </summary>
    private Quaternion mStartRotation;
    /// <summary>
    /// Cached in Awake; x, y, GetUp, GetLeft and GetPackRotation read it, so they would throw if
    /// used before Awake has run.
    /// </summary>
    private Transform tn;

    public float y => tn.position.y;

    internal Vector3 GetUp() {
        return tn.up;
    }
    public float x => tn.position.x;

    public DominoObject dominoObject {
        get => mDominoObejct;
        set => mDominoObejct = value;
    }

    public bool Is_setting_domino_stream() {
        return setting_domino_streamType == StreamType.End ||
               setting_domino_streamType == StreamType.Loop ||
               setting_domino_streamType == StreamType.Start;
    }

    /// <summary>
    /// Configures a stick. Start, End and Loop streams switch the land to Stream, while any other
    /// stream type leaves the current land type as it was.
    /// </summary>
    public void Setting_Stick2(int _stickId, bool _isTouch,StreamType _streamType) {
        setting_domino_type = DominoType.Stick;
        setting_domino_stick_number = _stickId;
        setting_domino_touchDomino = _isTouch;
        setting_domino_streamType = _streamType;
        if (setting_domino_streamType == StreamType.Start ||
            setting_domino_streamType == StreamType.End ||
            setting_domino_streamType == StreamType.Loop) {
            setting_land_type = LandType.Stream;
        }
    }

    /// <summary>
    /// Configures a toy: clears the stream type and forces Normal land, while the touch flag keeps
    /// its previous value.
    /// </summary>
    public void Setting_Toy(int _dominoId, int _toyId) {
        setting_domino_stick_number = _dominoId;
        setting_domino_streamType = StreamType.Null;
        setting_domino_type = DominoType.Toy;
        setting_domino_toy_number = _toyId;
        setting_land_type = LandType.Normal;
    }

    /// <summary>
    /// Only a Stream land is reset to Normal here, so Dash or other land types stay when the block
    /// becomes empty.
    /// </summary>
    public void Setting_Empty(int _dominoId) {
        setting_domino_stick_number = _dominoId;
        setting_domino_type = DominoType.Empty;
        setting_domino_touchDomino = false;
        setting_domino_streamType = StreamType.Null;

        if (setting_land_type == LandType.Stream) {
            setting_land_type = LandType.Normal;
        }
    }

    

    internal void Setting_ChangeDominoStick(int mMakeDominoNumber) {
        setting_domino_stick_number = mMakeDominoNumber;
    }

    /// <summary>
    /// Choosing Dash or BackDash clears the touch flag and the stream type; the domino type itself
    /// is kept.
    /// </summary>
    public void Setting_Land(LandType _type) {
        setting_land_type = _type;
        if (setting_land_type == LandType.Dash ||
            setting_land_type == LandType.BackDash) {
            setting_domino_touchDomino = false;
            setting_domino_streamType = StreamType.Null;
        }
    }

    /// <summary>
    /// Rebuilds the scene objects from the current settings. The old domino object is destroyed
    /// immediately, before DominoResource makes the new one, so the two never coexist.
    /// </summary>
    public void AttachObject() {
        if (mDominoObejct != null) {
            DestroyImmediate(mDominoObejct.gameObject);
        }

        switch (setting_domino_type) {
            case DominoType.Stick:
                AttachObject_Stick();
                break;

            case DominoType.Empty:
                AttachObject_Empty();
                break;

            case DominoType.Toy:
                AttachObject_Toy();
                break;
        }
        // The land is rebuilt on every call, since its prefab depends on both setting_land_type
        // and setting_domino_stick_number.
        AttachLand();
    }

    /// <summary>
    /// DominoStick_unSafe casts the freshly made object, so the stick settings are copied onto the
    /// new stick right after creation.
    /// </summary>
    private void AttachObject_Stick() {
        mDominoObejct = DominoResource.MakeDominoStick(setting_domino_stick_number, this);
        DominoStick_unSafe.stickId = setting_domino_stick_number;
        DominoStick_unSafe.IsTouchDomino = setting_domino_touchDomino;
        DominoStick_unSafe.StreamTouchType = setting_domino_streamType;
    }

    public void AttachObject_Toy() {
        if (mDominoObejct != null) {
            DestroyImmediate(mDominoObejct.gameObject);
        }
        mDominoObejct = DominoResource.MakeDominoToy(setting_domino_toy_number, this);
        DominoToy mToy = (mDominoObejct as DominoToy);
        // AdditionalSetting reads the toy id from the new object, so it can only run after
        // MakeDominoToy has returned and before the toy's rotation is initialized.
        AdditionalSetting();
        mToy.InitlizeRotation();
    }

    internal Vector3 GetLeft() {
        return -tn.right;
    }

    /// <summary>
    /// Gives certain toy ids extra per-pack setup: ids 2 and 9 get default parameters, id 3 gets a
    /// DOTweenPath on the pack's own GameObject; other ids and non-toy objects get nothing.
    /// </summary>
    private void AdditionalSetting() {
        if (mDominoObejct == null) {
            return;
        }
        if (mDominoObejct.dominoType == DominoType.Toy) {
            int mId = (mDominoObejct as DominoToy).toyId;
            switch (mId) {
                case 2:
                    DefaultSetting_Toy_2();
                    break;
                case 9:
                    DefaultSetting_Toy_9();
                    break;
                case 3:

                    
                    DOTweenPath tween=gameObject.GetComponent<DOTweenPath>();
                    // An existing DOTweenPath is reused, so running this again does not stack
                    // components.
                    if(tween==null )tween = gameObject.AddComponent<DOTweenPath>();

                    // With autoPlay and autoKill off, the tween neither starts on its own nor is
                    // disposed after finishing; it moves at a fixed speed along a Catmull-Rom
                    // curve with InSine easing.
                    tween.autoKill = false;
                    tween.autoPlay = false;
                    tween.isSpeedBased = true;
                    tween.easeType = Ease.InSine;
                    
                    tween.pathType = PathType.CatmullRom;
                    

                    break;
            }
        }
    }

    /// <summary>
    /// Fills only empty parameters on the pack's DominoSetting, so values already set on that
    /// component are kept; the component must be present or this throws.
    /// </summary>
    private void DefaultSetting_Toy_9() {
        DominoSetting t = GetComponent<DominoSetting>();
        if (string.IsNullOrEmpty(t.param1)) {
            t.param1 = "15";
        }
        if (string.IsNullOrEmpty(t.param2)) {
            t.param2 = "10";
        }
    }

    /// <summary>
    /// Same rule as toy 9: each of the four parameters is written only when it is null or empty.
    /// </summary>
    private void DefaultSetting_Toy_2() {
        DominoSetting t = GetComponent<DominoSetting>();
        if (string.IsNullOrEmpty(t.param1)) {
            t.param1 = "15";
        }
        if (string.IsNullOrEmpty(t.param2)) {
            t.param2 = "11";
        }
        if (string.IsNullOrEmpty(t.param3)) {
            t.param3 = "90";
        }
        if (string.IsNullOrEmpty(t.param4)) {
            t.param4 = "240";
        }
    }

    internal void HideLand() {
        if (DominoLand != null) {
            DominoLand.Hide();
        }
    }

    private void CleanAdditionalSetting() {
        if (mDominoObejct == null) {
            return;
        }

        gameObject.GetComponent<DominoSetting>().CleanParam();
        if (mDominoObejct.dominoType == DominoType.Toy) {
            int mId = (mDominoObejct as DominoToy).toyId;
            switch (mId) {
                case 3:
                    DG.Tweening.DOTweenPath tween = gameObject.GetComponent<DG.Tweening.DOTweenPath>();
                    if (tween != null) {
                        DestroyImmediate(tween);
                    }
                    break;
            }
        }
    }

    public void AttachObject_Empty() {
        if (mDominoObejct != null) {
            DestroyImmediate(mDominoObejct.gameObject);
        }
        mDominoObejct = DominoResource.MakeDominoEmpty(this);
    }

    /// <summary>
    /// False when no object is attached or the object is an empty or toy block.
    /// </summary>
    public bool HasDominoStick {
        get {
            if (dominoObject == null) {
                return false;
            }
            return (dominoObject.dominoType == DominoType.Stick);
        }
    }

    /// <summary>
    /// Uses an as-cast, so it yields null for any object that is not a DominoStick; callers in
    /// DominoPipe check HasDominoStick first.
    /// </summary>
    public DominoStick DominoStick_unSafe {
        get {
            if (dominoObject != null) {
                return dominoObject as DominoStick;
            } else {
                return null;
            }
        }
    }

    /// <summary>
    /// Unlike DominoStick_unSafe, this checks dominoType before casting, so a non-toy object yields
    /// null.
    /// </summary>
    public DominoToy dominoToy_unsafe {
        get {
            if (dominoObject == null) { return null; }
            if (dominoObject.dominoType != DominoType.Toy) {
                return null;
            }
            return dominoObject as DominoToy;
        }
    }

    public Quaternion StartRotation {
        get => mStartRotation;
    }
    private void Awake() {
        tn = this.transform;
    }

    public PlayerType onwer { get; private set; }
    public GamePlayEvent gamePlayEvent { get; private set; }

    /// <summary>
    /// Prepares the pack for a new run: clears the hit flag so a Hit method can fire again,
    /// captures the current rotation, looks up the owner's GamePlayEvent and initializes the land
    /// with this pack.
    /// </summary>
    public void
        Initlize(PlayerType onwer) {
        this.onwer = onwer;

        m_hitted = false;
        mStartRotation = transform.rotation;
        gamePlayEvent = GamePlayEvent.GetInstance(onwer);

        if (DominoLand != null) {
            DominoLand.Initlize(this);
        }
    }

    /// <summary>
    /// Reads dominoType directly, so check isDominoObjectNull first when no object may be attached.
    /// </summary>
    internal bool isDominoObjectEmpty => mDominoObejct.dominoType == DominoType.Empty;

    internal bool isDominoObjectNull => mDominoObejct == null;

    /// <summary>
    /// Chain links set by DominoPipe when it places packs; either end of the chain has a null
    /// neighbour.
    /// </summary>
    [Header("-자동연결-")]
    public DominoPack mNextPack;

    public DominoPack NextPack {
        get => mNextPack;
        set => mNextPack = value;
    }

    /// <summary>
    /// Null unless the previous pack exists and currently holds a stick; NextPack_Stick applies the
    /// same checks to the next pack.
    /// </summary>
    public DominoStick PreviousPack_Stick {
        get {
            if (mPreviousPack == null) {
                return null;
            }
            if (mPreviousPack.dominoObject == null) {
                return null;
            }
            if (mPreviousPack.dominoObject.dominoType != DominoType.Stick) {
                return null;
            }
            return mPreviousPack.DominoStick_unSafe;
        }
    }

    public DominoStick NextPack_Stick {
        get {
            if (mNextPack == null) {
                return null;
            }
            if (mNextPack.dominoObject == null) {
                return null;
            }
            if (mNextPack.dominoObject.dominoType != DominoType.Stick) {
                return null;
            }
            return mNextPack.DominoStick_unSafe;
        }
    }

    public DominoPack mPreviousPack;

    public DominoPack PreviousPack {
        get => mPreviousPack;
        set => mPreviousPack = value;
    }

    public DominoObject NextPackOjbect {
        get {
            if (mNextPack != null) {
                return mNextPack.dominoObject;
            }
            return null;
        }
    }

    public DominoObject mDominoObejct;

    internal bool isFirstPack;

    /// <summary>
    /// Forwards to both the domino object and the land, so both must already be attached.
    /// </summary>
    public void ReadyToHit() {
        dominoObject.ReadyToHit();
        DominoLand.ReadyToHit();
    }

    /// <summary>
    /// Runs when this pack is hit: the next pack is readied, and if it holds a toy its land
    /// collider, which AttachLand switched off, is turned on.
    /// </summary>
    private void ReadyForNextHit() {
        if (mNextPack != null) {
            mNextPack.ReadyToHit();
        }
        if (NextPack != null && NextPack.dominoObject.dominoType == DominoType.Toy) {
            NextPack.DominoLand.SetLandCollier(true);
        }
    }

    /// <summary>
    /// Raised at the end of every successful hit, after GamePlayEvent has been told about this
    /// pack.
    /// </summary>
    public event Action onHitted;

    private void Event_OnHitted() {
        if (onHitted != null) {
            onHitted();
        }
    }

    /// <summary>
    /// Set by the first Hit call and cleared only by Initlize, so each pack fires once per run.
    /// </summary>
    private bool m_hitted = false;

    /// <summary>
    /// Normal hit path. The flag is set before the game-over check, so a hit that arrives after
    /// game over still uses up this pack.
    /// </summary>
    public void Hit() {
        if (m_hitted) {
            return;
        }

        m_hitted = true;
        if (IsGameOver()) {
            return;
        }

        ReadyForNextHit();
        Landing();
        dominoObject.Play();
        gamePlayEvent.EventNewHitDominoPack(this);
        Event_OnHitted();
    }

    private bool IsGameOver() {
        return PlayManager.GetInstance(onwer).isPlayerGameOver;
    }

    /// <summary>
    /// Same sequence as Hit, but starts the object with PlayManual.
    /// </summary>
    public void HitManual() {
        if (m_hitted) {
            return;
        }
        m_hitted = true;
        if (IsGameOver()) {
            return;
        }

        ReadyForNextHit();
        Landing();
        dominoObject.PlayManual();

        gamePlayEvent.EventNewHitDominoPack(this);
        Event_OnHitted();
    }

    public void Landing() {
        LandAnimation();
    }

    /// <summary>
    /// Hit from a ride; unlike Hit and HitManual, it neither readies the next pack nor enables its
    /// land collider.
    /// </summary>
    public void HitByRide() {
        if (m_hitted) {
            return;
        }

        m_hitted = true;
        if (IsGameOver()) {
            return;
        }

        Landing();
        dominoObject.PlayByRide();

        gamePlayEvent.EventNewHitDominoPack(this);
        Event_OnHitted();
    }

    /// <summary>
    /// Same sequence as HitByRide, but starts the object with PlayByDash.
    /// </summary>
    public void HitByDash() {
        if (m_hitted) {
            return;
        }
        m_hitted = true;
        if (IsGameOver()) {
            return;
        }

        Landing();
        dominoObject.PlayByDash();

        gamePlayEvent.EventNewHitDominoPack(this);
        Event_OnHitted();
    }

    /// <summary>
    /// Moves the stepping effect along the chain: the previous land steps out and this land steps
    /// on.
    /// </summary>
    public void LandAnimation() {
        if (PreviousPack != null && PreviousPack.DominoLand != null) {
            PreviousPack.DominoLand.StepOut();
        }
        if (mDominoLand != null) {
            mDominoLand.StepOn();
        }
    }

    public DominoLand DominoLand => mDominoLand;

    /// <summary>
    /// In the editor, a toy pack draws a red line to its next pack so the link is visible.
    /// </summary>
    public void OnDrawGizmos() {
        Gizmos.color = Color.clear;
        Gizmos.DrawSphere(this.transform.position - this.transform.up * 0.5f, 0.4f);

        if (dominoObject != null) {
            if (dominoObject.dominoType == DominoType.Toy) {
                if (NextPack != null) {
                    Gizmos.color = Color.red;
                    Gizmos.DrawLine(transform.position, NextPack.transform.position);
                }
            }
        }
    }

    public Vector3 GetViewPosition() {
        return dominoObject.GetViewPosition();
    }

    public Vector3 GetHitBottom() {
        return dominoObject.GetHitBottom();
    }

    public Quaternion GetPackRotation() {
        return tn.rotation;
    }

    public DominoLand Land => mDominoLand;

    /// <summary>
    /// Replaces the land with a new one parented to this pack; its collider starts disabled and
    /// ReadyForNextHit enables it only for toy packs.
    /// </summary>
    public void AttachLand() {
        if (mDominoLand != null) {
            DestroyImmediate(mDominoLand.gameObject);
        }

        mDominoLand = DominoResource.MakeLand(setting_land_type, setting_domino_stick_number, transform).GetComponent<DominoLand>();
        mDominoLand.SetLandCollier(false);
    }

    public DominoLand mDominoLand;



    private void ClearOldDominoObject() {
        if (dominoObject != null) {
            DestroyImmediate(dominoObject.gameObject);
        }
        dominoObject = null;
    }






    /// <summary>
    /// DominoPipe rotates each pack about Z so that its right axis points along the line toward the
    /// next pack, making this the direction of travel.
    /// </summary>
    internal Vector3 GetNextDirection() {
        return transform.right.normalized;
    }

    /// <summary>
    /// Rebuilds the object and the land from the stored settings.
    /// </summary>
    internal void RefreshResources() {
        AttachObject();
    }

    /// <summary>
    /// Destroys the land and the domino object but keeps this pack and its settings.
    /// </summary>
    public void CleanResources() {
        if (mDominoLand != null) {
            DestroyImmediate(mDominoLand.gameObject);
        }

        if (mDominoObejct != null) {
            DestroyImmediate(mDominoObejct.gameObject);
        }
    }
}
