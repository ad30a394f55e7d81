using UnityEngine;

/// <summary>
/// Character that follows or dashes over domino sticks. Each In_ method checks the current state
/// and ignores calls from other states: Hide runs from INITLIZE, FOLLOW or DASH; Dash runs from
/// HIDE or FOLLOW; Follow runs from HIDE or DASH.
/// </summary>
public class Runner : MonoBehaviour
{
	/// <summary>
	/// Runner 인스턴스 입니다.
	/// </summary>
	public static Runner Ins
	{
		get;
		private set;
	}

	private Transform tn;

	[HideInInspector]
	public PFSM fsm;

	Runner_LandInteraction mLandInteration;
	/// <summary>
	/// 도미노 스틱에 대한 정령 대쉬 기능 입니다.
	/// DominoGrid가 유지하고 있는 캐쉬 Path에 따라서 계산합니다. 
	/// 따라서 DominoGrid가 제대로 설정되어 있지 않으면 
	/// 도미노 스틱에 대한 정령 대쉬 기능이 실패 합니다.
	/// </summary>
	public Runner_Dash runnerDash;
	public Runner_FollowDomino runnerFollow;

	/// <summary>
	/// 달리기 상태에서 이펙트 입니다.
	/// 밟은 도미노 스틱을 발광 시키는 기능을 수행합니다.
	/// </summary>
	[HideInInspector]
	public EffectShadow shadowEffect;
	[HideInInspector]
	public BodyEffect bodyEffect;

	private bool m_event_onChangedDomino;

	private DashEffectOnOff[] m_allDashEffectOnOff;

	public PAnimator anim;
	public Transform body;
	public Transform bodyRoot;
	public BodyScale bodyScale; // animation 기반
	public BodyColor bodyColor;  // animation 기반
	private void Awake()
	{
		tn = base.transform;
		if (fsm == null)
		{
			fsm = PFSM.Get(base.gameObject, false);
		}
	}

	/// <summary>
	/// 위치를 조절 합니다.
	/// </summary>
	public void SetPosition(Vector3 _pos)
	{
		tn.position = _pos;
	}

	/// <summary>
	/// 회전을 조절 합니다.
	/// </summary>
	public void SetRotation(Quaternion _q)
	{
		tn.rotation = _q;
	}

	/// <summary>
	/// TightType sets how hard the transform snaps. There sets the position exactly. Tight eases
	/// the position at rate 8, and None eases both at rate 5. At 60 fps, rate 8 closes about 13% of
	/// the gap per frame.
	/// </summary>
	public static void SetTRS(Transform _tn, Vector3 _pos, Quaternion _q, TightType _type)
	{
		switch (_type)
		{
			case TightType.There:
				_tn.position = _pos;
				_tn.rotation = Quaternion.Lerp(_tn.rotation, _q, 10f * Time.deltaTime);
				break;
			case TightType.Tight:
				_tn.position = Vector3.Lerp(_tn.position, _pos, 8f * Time.deltaTime);
				_tn.rotation = Quaternion.Lerp(_tn.rotation, _q, 10f * Time.deltaTime);
				break;
			case TightType.None:
				_tn.position = Vector3.Lerp(_tn.position, _pos, 5 * Time.deltaTime);
				_tn.rotation = Quaternion.Lerp(_tn.rotation, _q, 5 * Time.deltaTime);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Runner_Dash.Get makes a new child object, so this must run only once per runner.
	/// </summary>
	private void AttachComponent()
	{
		runnerDash = Runner_Dash.Get(this.gameObject);
		runnerDash.Initlize(this);
	}

	/// <summary>
	/// The null checks keep a second call from adding another BodyEffect.
	/// </summary>
	void FindEffect()
	{
		if (shadowEffect == null)
		{
			shadowEffect = this.transform.GetComponentInChildren<EffectShadow>();
		}
		if (bodyEffect == null)
		{
			bodyEffect = this.gameObject.AddComponent<BodyEffect>();
		}
	}

	public PlayerType onwer
	{
		get;
		private set;
	}

    /// <summary>
    /// Runs only from NONE. The setup that creates objects is gated on preState so it is not
    /// repeated. onwer is set before AddEvent_OnChangedDomino because the subscription targets that
    /// player's info.
    /// </summary>
    public void In_Initlize(PlayerType _onwer, int _id)
    {
        if (fsm.currentState == State.NONE)
        {
            fsm.ChangeState(State.INITLIZE,null);

            this.onwer = _onwer;
            
            if (fsm.preState == State.NONE)  // 갯수에 제한이 없는 사용량에 대해서 걸기, addComponent 해야 하므로 걸어줌
            {
                AttachComponent();  // runner에 Runner_Dash.cs component update()는 이게 유일.
                FindEffect();
            }
            
            // Needs the bodyEffect that FindEffect creates above.
            bodyEffect.In_Initlize(this);
            
            if (fsm.preState == State.NONE) // 갯수 제한이 없는데스 preState가 INITLIZE인건 한번만 하겠다는 뜻.
            {
                // Initlize_DashEffect searches the body created here, so AttachBody must come
                // first.
                AttachBody(_id);
                bodyColor.Initlize(GameUtil.Color_CharacterFlash(_id));
                Initlize_DashEffect();
            }

            runnerFollow = Runner_FollowDomino.Get(this.gameObject);
            runnerFollow.Initlize(this);

            AddEvent_OnChangedDomino();
        }
    }

	/// <summary>
	/// 도미노 팩이 바뀔때 이 캐릭터의 플레이어에 대해서만 이벤트를 받습니다. 
	/// </summary>
	private void AddEvent_OnChangedDomino()
	{
		// The flag stops a second subscription. RevEvent checks the same flag, so it unsubscribes
		// only once.
		if (m_event_onChangedDomino == false)
		{
			m_event_onChangedDomino = true;
			GamePlayerInfo playerInfo = GamePlayerInfo.GetPlayerInfo(onwer);
			playerInfo.onChangedDominoObject += OnChangedDomino;
		}
	}

	private void RevEvent_OnChangedDomino()
	{
		if (m_event_onChangedDomino == true)
		{
			m_event_onChangedDomino = false;
			GamePlayerInfo playerInfo = GamePlayerInfo.GetPlayerInfo(onwer);
			playerInfo.onChangedDominoObject -= OnChangedDomino;
		}
	}

	/// <summary>
	/// Unsubscribes so the player info no longer calls into a destroyed runner.
	/// </summary>
	private void OnDestroy()
	{
		RevEvent_OnChangedDomino();
	}

	private void Initlize_DashEffect()
	{
		m_allDashEffectOnOff = body.GetComponentsInChildren<DashEffectOnOff>(true);
	}

	/// <summary>
	/// Needs Initlize_DashEffect to have run; the array is null before that.
	/// </summary>
	private void SetDashEffect(bool _b)
	{
		for (int i = 0; i < m_allDashEffectOnOff.Length; i++)
		{
			m_allDashEffectOnOff[i].ActiveEffect(_b);
		}
	}


	public GamePlayerInfo playerInfo { get; set; }

	/// <summary>
	/// Creates the character under bodyRoot, sets its z to -1 and its scale to 0.7, and adds a
	/// PAnimator beside its Animator. The prefab must contain an Animator.
	/// </summary>
	private void AttachBody(int _id)
	{
		GameObject _body = GameResources.InstantiateCharacter(_id, bodyRoot);
		body = _body.transform;
		var pos = _body.transform.localPosition;
		pos.z = -1;
		_body.transform.localPosition = pos;
        _body.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);


		Animator _anim = _body.GetComponentInChildren<Animator>();
		anim = _anim.gameObject.AddComponent<PAnimator>();
	}

	/// <summary>
	/// 도미노 게임이 시작하고 캐릭터가 출력되기만 상태 입니다.
	/// Vfx Runner_RenderDominoTouching 이 No_Touch 상태가 됩니다.
	/// 캐릭터는 Active = false 입니다.
	/// 대쉬 기능 Runner_Dash 은 Active = false 입니다.
	/// 달리기 기능 Runner_FollowDomino 은 Active = false 입니다.
	/// </summary>
	public void In_Idle()
	{
		if (fsm.currentState == State.RUNNER_IDLE) return;

		fsm.ChangeState(State.RUNNER_IDLE, null);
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
	public void In_Dash(DominoPack _pack, int _count, System.Action<DominoStick, int> _onBrakeStickByDash, System.Action<DominoPack> _onDashFinish)
	{
		if (fsm.currentState == State.RUNNER_HIDE || fsm.currentState == State.RUNNER_FOLLOW)
		{
			// Out_Dash is registered with this change. It is the call that stops Runner_Dash.
			fsm.ChangeState(State.RUNNER_DASH, Out_Dash);

			SetDashEffect(true);

			runnerDash.In_Dash(_pack, _count, _onBrakeStickByDash, _onDashFinish);
		}
	}
	/// <summary>
	/// 도미노 스틱을 대쉬 하며 밟아가는 상태 입니다. <br /> 
	/// State.RUNNER_HIDE, State.RUNNER_DASH 상태에서만 Switching 가능 합니다.
	/// Vfx Runner_RenderDominoTouching 이 No_Touch 상태가 됩니다.
	/// 캐릭터는 Active = true, 대쉬 기능 Runner_Dash 은 Active = false 입니다.
	/// 달리기 기능 Runner_FollowDomino 은 Active = true 입니다.
	/// </summary>
	public void In_Follow()
	{
		if (fsm.currentState == State.RUNNER_HIDE || fsm.currentState == State.RUNNER_DASH)
		{
			fsm.ChangeState(State.RUNNER_FOLLOW, Out_Follow);

			SetDashEffect(false);
			// Brings the scale back to 1 after In_Dash raised it to 2.
			bodyScale.ChangeScale(1f, 1f); // animation 기반
            runnerFollow.In_FollowDomino();
		}
	}

	void Out_Follow()
	{
		this.runnerFollow.Out_Follow();
	}

	void Out_Dash()
	{
		this.runnerDash.Out_Dash();
	}

	/// <summary>
	/// 도미노 스틱 팩이 아닌 도미노 팩에 대한 작업 입니다. 
	/// 정령이 숨겨지고, 등장 이펙트도 출력 됩니다. 
	/// </summary>
	public void In_Hide()
	{
		if (fsm.currentState == State.INITLIZE || fsm.currentState == State.RUNNER_FOLLOW || fsm.currentState == State.RUNNER_DASH)
		{
			fsm.ChangeState(State.RUNNER_HIDE, Out_Hie);

			// Coming straight from INITLIZE hides without the burst effect. From FOLLOW or DASH
			// the burst plays first.
			if (fsm.preState == State.INITLIZE)
			{
				body.gameObject.SetActive(false);
			}
			else
			{
				runnerDash.PlayEffect_Pang();
				body.gameObject.SetActive(false);
			}
		}
	}
	void Out_Hie()
	{

	}

	public Vector3 Position => tn.position;

	public bool IsDash => fsm.currentState == State.RUNNER_DASH;
	/// <summary>
	/// 정령이 달리는 두가지 상태를 체크합니다. <br /> 
	/// State.RUNNER_FOLLOW, State.RUNNER_DASH 이면 True
	/// </summary>
	public bool isRunning
	{
		get
		{
			if (fsm.currentState == State.RUNNER_DASH) return true;
			if (fsm.currentState == State.RUNNER_FOLLOW) return true;
			return false;
		}
	}
	/// <summary>
	/// body가 비활성화 상태라면 true <br />
	/// State.RUNNER_HIDE 상태에서 비활성화 되어 있습니다.
	/// </summary>
	public bool IsHideBody => !body.gameObject.activeSelf;

	public void ShowBody()
	{
		body.gameObject.SetActive(true);
	}

	/// <summary>
	/// Only a Stick arriving while the runner is hidden brings it back into follow. Other types and
	/// states are ignored.
	/// </summary>
	private void OnChangedDomino(DominoObject _dominoObject)
    {
        if (fsm.currentState == State.RUNNER_HIDE && _dominoObject.dominoType == DominoType.Stick)
        {
            this.In_Follow();
        }
    }
}
