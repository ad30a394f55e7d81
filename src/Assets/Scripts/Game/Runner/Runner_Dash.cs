using UnityEngine;

/// <summary>
/// 도미노 스틱을 대쉬 하며 밟아가는 상태 입니다. <br /> 
/// State.RUNNER_HIDE, State.FOLLOW 상태에서만 Switching 가능 합니다.
/// Runner_Dash 의 스크립트 실행으로 모든 조건이 갖춰집니다.
/// Vfx Runner_RenderDominoTouching 이 Touching 상태가 됩니다.
/// 캐릭터는 Active = true 이지만 appearEffect = true 일 경우 등장 이펙트 이후에 표시합니다.
/// 대쉬 기능 Runner_Dash 은 Active = true 입니다.
/// 달리기 기능 Runner_FollowDomino 은 Active = false 입니다.
/// 
/// </summary>
/// 
public class Runner_Dash : MonoBehaviour
{
    private Transform mTarget;
    private Runner mRunner;

    private GameObject appearEffect;
    public AudioClip clipDash;

    private int mMoveCount;
    private int mDashCount;
    private System.Action<DominoPack> mOnDashFinish;
    private System.Action<DominoStick, int> mOnBrakeStickByDash;
    private bool m_isActive;
    private AndroidJavaObject m_nativeVibe;

    public DominoRider dominoRider;


    /// <summary>
    /// Creates a new child object on every call.
    /// </summary>
    public static Runner_Dash Get(GameObject go)
    {
        GameObject _go = new GameObject("Runner_Dash");
        _go.transform.parent = go.transform;
        return _go.AddComponent<Runner_Dash>();
    }

    /// <summary>
    /// The runner's playerInfo must be set before this, because LoadDashSound reads its character
    /// id.
    /// </summary>
    public void Initlize(Runner runner)
    {
        if (dominoRider == null)
        {
            dominoRider = this.gameObject.AddComponent<DominoRider>();
        }

        mRunner = runner;
        mTarget = runner.transform;

        Initlize_Vibrator();
        LoadEffect();
        LoadDashSound();
    }

    /// <summary>
	/// 글로벌 이펙트 호출!
	/// </summary>
	private void LoadEffect()
    {
        appearEffect = Resources.Load<GameObject>("Effect/explosion_cartoon_1");
    }

    /// <summary>
    /// 대쉬 연출 CILP LOAD 하는 곳입니다. 
    /// </summary>
    private void LoadDashSound()
    {
        // Cleared first so a failed load leaves null instead of an older clip.
        clipDash = null;

        string dashAudioName = GetDashAudioName(mRunner.playerInfo.playCharacterId);
        if (dashAudioName == null) return;

        dashAudioName = "audio_ch/" + dashAudioName;
        clipDash = Resources.Load<AudioClip>(dashAudioName);
    }

    /// <summary>
    /// 캐릭터 id에 따라 음원의 이름을 수집합니다.
    /// </summary>
    private string GetDashAudioName(int _id)
    {
        // Pads the id to two digits. Id 7 gives dash_07, which loads from audio_ch/dash_07.
        return "dash_"+_id.ToString("00");
    }
    /// <summary>
    /// 도미노 대쉬 & 달리기를 종료하고 상태를 제자리로 되돌립니다.
    /// </summary>
    public void Out_Dash()
    {
        // Does nothing when no dash is running, so several exit paths can call it.
        if (m_isActive == false) return;

        this.StopAllCoroutines();

        dominoRider.In_Stop();

        this.mRunner.bodyRoot.localScale = new Vector3(1, 1, 1);

        if (DominoRotationManager.Ins != null)
            DominoRotationManager.Ins.Resume(this);

        m_isActive = false;
    }

    /// <summary>
    /// 도미노 스틱을 대쉬 하며 밟아가는 상태 입니다. <br /> 
    /// State.RUNNER_HIDE, State.FOLLOW 상태에서만 Switching 가능 합니다.
    /// Runner_Dash 의 스크립트 실행으로 모든 조건이 갖춰집니다.
    /// Vfx Runner_RenderDominoTouching 이 Touching 상태가 됩니다.
    /// 캐릭터는 Active = true 이지만 appearEffect = true 일 경우 등장 이펙트 이후에 표시합니다.
    /// 대쉬 기능 Runner_Dash 은 Active = true 입니다.
    /// 달리기 기능 Runner_FollowDomino 은 Active = false 입니다.
    /// 
    /// </summary>
    /// <param name="pack">정령이 밟는 시작 도미노 팩.</param>
    /// <param name="count">밟아가고 싶은 도미노의 갯수.</param>
    /// <param name="onBrakeStickByDash">완료 콜백</param>
    /// <param name="onDashFinish">종료 콜백</param>
    public void In_Dash(DominoPack pack, int count, System.Action<DominoStick, int> onBrakeStickByDash, System.Action<DominoPack> onDashFinish)
    {
        // A new dash is ignored while one is active.
        if (m_isActive == true) return;
        m_isActive = true;

        // Pause and Resume are keyed by this instance. Every way out of a dash, OnDashFinish or
        // Out_Dash, calls Resume.
        DominoRotationManager.Ins.Pause(this);
        DominoRotationManager.Ins.SetSpeedForDash();

        this.mOnBrakeStickByDash = onBrakeStickByDash;
        // The start pack counts as move 1. With count 3, the second domino change after the start
        // reaches 3 and can end the dash.
        this.mMoveCount = 1;
        this.mDashCount = count;
        this.mOnDashFinish = onDashFinish;

        // Enlarges the body for the dash; In_Follow scales it back to 1.
        mRunner.bodyScale.ChangeScale(2f, 0.5f);

        //1. stick이면 바로 어떤 stick이든 balowaway 함. 그리고 touchDomino라면 상대 갯수가 몇이든 brake함
        if (pack.dominoObject.dominoType == DominoType.Stick)
        {
            // DominoStick_unSafe is read here only after the type check.
            pack.DominoStick_unSafe.BlowAway_ByDash();

            if (pack.DominoStick_unSafe.IsTouchDomino)
            {
                Event_BrakeStick(pack.DominoStick_unSafe);
            }
        }

        Co_Dash_ShowEvent(pack);
    }

    /// <summary>
    /// 시작과 함께 음원을 출력합니다.
    /// </summary>
    private void PlayDashAudio()
    {
        PSoundManager.ins.PlayOneShot(clipDash);
    }

    /// <summary>
    /// 대쉬의 연출을 담당합니다. 
    /// </summary>
    private void Co_Dash_ShowEvent(DominoPack _pack)
    {
        if (mRunner.IsHideBody)
        {
            PlayEffect_Pang();
            mRunner.ShowBody();
        }

        PlayDashMotion();
        PlayDashAudio();
        mRunner.anim.Speed(1f);
        /// 스프라이트가 보일 때만 연출 합니다. 
        _pack.DominoStick_unSafe.BLowAwayAll();

        /// b2d의 완벽한 위치 이동을 처리합니다. 
        dominoRider.In_Play(true, GameSetting.RUNNER_DASH_SPEED, _pack.dominoObject, this.mRunner.transform, TightType.Tight
                            , OnDominoChanged);
    }

    /// <summary>
    ///  하드 도미노 연출
    /// </summary>
    public void PlayEffect_Pang()
    {
        // Spawns a new effect at the runner's pose on each call; appearEffect must have loaded.
        Instantiate(appearEffect.gameObject)
        .GetComponent<SimpleOneShotEffect>()
        .Play(mRunner.Position, this.mRunner.transform.rotation);
    }

    void PlayDashMotion()
    {
        mRunner.anim.MotionAttack();
    }

    /// <summary>
    /// 도미노 대쉬 종료 시점입니다. 
    /// </summary>
    /// <param name="pack">막 도미노 팩</param>
    private void OnDashFinish(DominoPack pack)
    {
        // Stops riding and resumes rotation before the hit. m_isActive is cleared before
        // In_Follow, so the Out_Dash that runs on leaving DASH returns at once instead of stopping
        // and resuming twice.
        dominoRider.In_Stop();

        DominoRotationManager.Ins.Resume(this);

        // A Stick passes the hit to the next pack; any other type takes the hit itself.
        if (pack.dominoObject.dominoType == DominoType.Stick)
            pack.NextPack.HitManual();
        else
            pack.HitManual();

        m_isActive = false;

        mRunner.In_Follow();

        if (this.mOnDashFinish != null)
        {
            this.mOnDashFinish.Invoke(pack);
        }
    }

    /// <summary>
    /// 이동하는 중에 도미노 가 바뀌면
    /// state가 dash일 수 있으니까, target 쪽에서 호출하는 건 이상함. runner인스턴스의 state가 다 hide일것이라고도 하기 힘듬.
    /// </summary>
    /// <param name="domino">바뀐 도미노</param>
    private void OnDominoChanged(DominoObject domino)
    {
        // Called by the rider for each new domino. A Stick counts as a move, and any other type
        // ends the dash at once. A stick with IsStreamTouch never ends it by count.
        DominoStick _domino = null;
        DominoPack _pack = null;

        this.mMoveCount++;

        _domino = domino as DominoStick;
        _pack = domino.DominoPack;

        if (_domino != null)
        {
            _pack.HitByDash();

            if (LocalPlayer.ins.localDisk.IsVibrationOn())
            {
                PlayVibrator();
            }

            if (_domino.IsTouchDomino)
            {
                Event_BrakeStick(_domino);
            }

            if (_domino.IsStreamTouch == false && this.mMoveCount >= this.mDashCount)
            {
                OnDashFinish(_pack);
                return;
            }
        }
        else
        {
            OnDashFinish(_pack);
        }
    }

    /*폰 진동*/
    private void Initlize_Vibrator()
    {
        if (m_nativeVibe == null)
        {
            var vibe = ToolShed.Android.OS.VibrationEffect.CreateOneShot(500L, 200);
            m_nativeVibe = ToolShed.Android.OS.VibrationEffect.CreateNativeObject(vibe);
        }
    }


    /// <summary>
    /// 진동 소리
    /// </summary>
    private void PlayVibrator()
    {
        ToolShed.Android.OS.Vibrator.Vibrate(100L, -1);
    }

    /// <summary>
    /// 어떤 스틱이든 밟았을 때 브레이크. 대쉬함.
    /// </summary>
    /// <param name="stick"></param>
    private void Event_BrakeStick(DominoStick stick)
    {
        // Reports the stick with the current move count; the third pack stepped reports 3.
        if (this.mOnBrakeStickByDash != null)
        {
            this.mOnBrakeStickByDash.Invoke(stick, this.mMoveCount);
        }
    }
}
