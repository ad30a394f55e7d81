/*
 * A rotating stick domino. Initlize places its hit point, guide and effects with physics off. Play
 * or PlayManual then turns the hinge physics on, and FixedUpdate rotates the stick each physics
 * step until its crash point reaches hitLineEnd, where HitNext strikes the next pack once; a timer
 * later switches physics off. Touch state (mIsTouchDomino, mIsTouched, isBreakByDash, stream type)
 * decides which sprite shows and whether the guide may play. Dash and blow-away paths skip the
 * fall, shut physics and colliders at once, and raise events that attached effect components
 * listen to.
 */
#pragma warning disable 649
using UnityEngine;
using System.Collections;

// 회전블록

public class DominoStick : DominoObject
{
	private Transform tn;

	void Awake()
	{
		// Disabling the component keeps FixedUpdate from running until a Play path sets enabled
		// back to true.
		tn = transform;

		enabled = false;
	}

	//============================================================= 초기화 프로퍼티
	public int stickId = 1;

	public event System.Action onInitlize = () => {};

	//====================================================== 수동 입력 프로퍼티
	[Header("-수동입력-")]
	public float mStickColliderSize = 0.5f;

	[Header("-내부사용-")]
	public bool mIsTouchDomino;

	public StreamType mStreamTuouchType;

	[Header("-수동연결-")]
	public GameObject domino_n;
	public GameObject domino_t;
	public SpriteAlpha spriteAlphaDomino;
	public BlowAwayDomino blowAwayDomino;
	public BlowAwayDomino blowAwayDominoNoraml;
	public Rigidbody2D rigid2DLand;
	public Rigidbody2D rigied2DStick;
	public HingeJoint2D joint2DStick;
	public BoxCollider2D col2dStick;
	public Collider2D col2dCenter;
	public Transform mTnCenter;
	public Transform tnHitBottom;
	public Transform tnHitPoint;

	public AudioClip clipHit;
	public AudioClip clipHitTouch;
	public DominoStickGuide mDominoStickGuide;

	public bool isJudged { get; set; } 	// 심판(실격 vs 아웃)만 사용함. 이 객체를 스틱객체를 호출한 경우 그에대한 대응을 하기 위해 체크 (dash에 의한 swap구조)

	//======================================================== Event Funtion
	public event System.Action onFallDown = () => {};

	/// <summary>
	/// Gates all rotation in FixedUpdate; StopFallDown clears only this, leaving physics and the
	/// off timer as they are.
	/// </summary>
	public bool mCanFixedUpdate;

	//======================================================== Domino Line Info 
	private	float mSqrHitLineDist;

	private float mSqrHitLineDistHalf;

	private Vector2 hitVector;

	private Vector2 hitVectorHalf;

	//======================================================== Scale Update
	public Transform root;

	//======================================================== event	func 
	public event System.Action onBlowAwayNormal = () => {};

	public event System.Action onBlowAwayTouch = () => {};

	public event System.Action onBlowAwayAll = () => {};

	public event System.Action onCancelTouchDomino = () => {};

	public event System.Action onReachNextObject = () => {};

	//======================================================== Property Func 
	public override DominoType 	dominoType  { get { return DominoType.Stick; } }

	public bool IsStreamCancel { get; set; }	// 쓰루룩에서 2000클리어 레벨로 이동될경우 

	//======================================================== effect
	private SimpleEffect mSimpleEffect;

	/// <summary>
	/// True while the stick is still heading for the next object; HitNext clears it so the hit
	/// fires once while rotation goes on.
	/// </summary>
	private bool mCheckingHit;

	
	//======================================================== Func : Initlize	
	private void Initlize_Transform()
	{
		// Puts the hit point on the top edge of the box collider: with size.y 2 and offset.y 0.5
		// it sits at y 1.5, and the center at 0.75.
		tnHitPoint.localPosition = new Vector2(0, (col2dStick.size.y * 0.5f) + col2dStick.offset.y);
		mTnCenter.localPosition = new Vector2(0, tnHitPoint.localPosition.y * 0.5f);
	}

	private void Initlize_Audio()
	{
		clipHitTouch = GameResources.GetAudioTouch(1);
	}

	/// <summary>
	/// Reads mIsTouchDomino and stickId in the effect steps, so both must be set first; it leaves
	/// physics off until a Play path and raises onInitlize last so listeners see the final touch
	/// state.
	/// </summary>
	public override void Initlize(PlayerType onwer)
	{
		base.Initlize(onwer);

		Initlize_Transform();
		Initlize_Audio();
		Initlize_DominoStickGuide();
		Initlize_EffectHit();

		ActivePhysics(false);

		IsStreamCancel = false;
		IsTouched = false;
		isBreakByDash = false;

		DominoObject next = mDominoPack.NextPackOjbect;
		// Line lengths are recorded only when the next object is a stick; otherwise these fields
		// keep their earlier values, which remainNextObejct and IsTouchOverHalf read.
		if(next != null && next.dominoType == DominoType.Stick)
		{
			mSqrHitLineDist = (hitLineEnd - hitLineStart).sqrMagnitude;
			// A quarter of the squared length is the squared half length: a 4-unit line gives 16
			// and 4, which is 2 squared.
			mSqrHitLineDistHalf = mSqrHitLineDist * 0.25f;
		}

		Initlize_Effect();

		onInitlize();
	}

	private void Initlize_Effect()
	{
		switch(stickId)
		{
			case 9:
				Initlize_Effect_9(); 
				break;
		}
	}

	private void Initlize_Effect_9()
	{
		FindRoot();

		// Only touch dominoes with stickId 9 get the bubble effect, kept inactive under
		// domino_root until StickEffect_Starter plays it on onFallDown.
		if(IsTouchDomino)
		{
			GameObject b = SceneResources.ins.GetEffect_Instance("effect_bubble", root);
			b.SetActive(false);
			b.GetComponent<StickEffect_Starter>().Initzlie(this);
		}
	}

	private void FindRoot()
	{
		if(root == null)
		{
			root = transform.Find("domino_root");
		}
	}


	//======================================================== Func : Stick ( Touch ) 
	/// <summary> 
	/// TouchDomino => NormalDomino 으로 변경
	/// </summary>
	internal void Change_NormalDomino_FromTouchDomino()
	{
		// Unlike CancelStream, this keeps the stream type and IsStreamCancel as they were.
		mIsTouchDomino = false;
		StopGuide();
		UpdateDisplay_TouchAble();

		onCancelTouchDomino();
	}

	/// <summary>
	/// 넘어지는 것을 중지
	/// </summary>
	internal void StopFallDown()
	{
		mCanFixedUpdate = false;
	}

	//======================================================== Func : Stream Touch	
	internal void CancelStream()
	{
		// Clearing the type to Null makes IsStreamTouch and IsStreamEnd false as well.
		IsStreamCancel = true;
		mIsTouchDomino = false;

		StreamTouchType = StreamType.Null;
		StopGuide();
		UpdateDisplay_TouchAble();

		onCancelTouchDomino();
	}

	//======================================================== Func : Effect	
	private void Initlize_EffectHit()
	{
		// The hit effect is created once per component; a touch domino with stickId 13 passes the
		// extra "-1" argument to get its own variant.
		if(mSimpleEffect == null)
		{
			if(stickId == 13 && IsTouchDomino)
			{
				mSimpleEffect = GameResources.Instantiate_DominoEffectHit(stickId, transform, "-1").GetComponent<SimpleEffect>();
				mSimpleEffect.Initlize();
				return;
			}

			mSimpleEffect = GameResources.Instantiate_DominoEffectHit(stickId, transform).GetComponent<SimpleEffect>();
			mSimpleEffect.Initlize();
		}
	}


	//========================================================== Func : Display	
	private void Initlize_DominoStickGuide()
	{
		// Each call instantiates a guide under the stick body and binds it to this stick.
		GameObject obj = GameResources.InstantiateGuide(stickId, rigied2DStick.transform);

		mDominoStickGuide = obj.GetComponent<DominoStickGuide>();
		mDominoStickGuide.In_Initlize(this);
	}

	//========================================================== Func	
	private void ActivePhysics(bool b)
	{
		// Both rigidbodies and the hinge are switched together here.
		rigid2DLand.simulated = b;
		rigied2DStick.simulated = b;
		joint2DStick.enabled = b;
	}

	//========================================================== Func : Other object	
	public void Damaged()
	{
		mDominoPack.Hit();
	}

	//========================================================== Func : Audio	
	public void	PlayHitAudio()
	{
	}

	public void	PlayTouchAudio()
	{
		PSoundManager.ins.PlayOneShot(clipHitTouch);
	}

	//========================================================== Func : ByDash	
	internal override void PlayByRide()
	{
		// A ride starts the same fall as a manual play.
		PlayManual();
	}

	public override void Play()
	{
		SetLastObject();

		PlayHitAudio();

		StopAllCoroutines();
		mCheckingHit = true;
		enabled = true;
		mCanFixedUpdate = true;
		ActivePhysics(true);
		col2dStick.enabled = true;

		// Running one step at once applies the first rotation and arrival test in this frame
		// instead of waiting for the next fixed tick.
		FixedUpdate(); // <= 쓰로룩에서 연속 클리어 후 다음 레벨에서 현재 도미노가 넘어지지 않는 버그 수정

		StopGuide();
		StopAllCoroutines();
		StartCoroutine(CoDelayInActivePhysics());

		onFallDown();
	}

	private void SetTouched_ByDash(bool _b)
	{
		mIsTouched = _b;
	}

	private void EffectHit() 
	{
		mSimpleEffect.PlayAndInActive(2f, tnHitPoint.position);
	}

	// Pre-Condition : IsTouchDomino, IsStreamTouch, IsStreamStart
	public override void PlayByDash()
	{
		// A dash skips the fall: the stick is broken in place by BlowAway_ByDash.
		SetLastObject();

		StopGuide();

		BlowAway_ByDash();
	}

	/// <summary>
	/// Marks the stick dash-broken and touched, which makes IsTouchAble false, then stops rotation,
	/// physics and both colliders, freezes rotation, and blows away both parts before raising
	/// onBlowAwayAll.
	/// </summary>
	public void BlowAway_ByDash()
	{
		StopAllCoroutines();

		PlayHitAudio();

		isBreakByDash = true;

		SetTouched_ByDash(true);

		mCheckingHit = false;
		enabled = false;
		mCanFixedUpdate = false;


		ActivePhysics(false);
		col2dStick.enabled = false;
		col2dCenter.enabled = false;

		rigied2DStick.freezeRotation = true;

		DisableNextLandCollider();

		BlowAwayTouch();
		BlowAwayNoraml();

		onBlowAwayAll();
	}

	//========================================================== Func : Manual	
	public override void PlayManual()
	{
		SetLastObject();

		PlayHitAudio();

		StopAllCoroutines();
		mCheckingHit = true;
		enabled = true;
		mCanFixedUpdate = true;
		ActivePhysics(true);
		col2dStick.enabled = true;

		FixedUpdate(); // <= 쓰로룩에서 연속 클리어 후 다음 레벨에서 현재 도미노가 넘어지지 않는 버그 수정

		StopGuide();
		StartCoroutine(CoDelayInActivePhysics());

		onFallDown();
	}

	//============================================================= 프로퍼티
	private bool m_startedGuide;

	private bool mIsTouched;

	public void StartGuide()
	{
		// m_startedGuide is never cleared, so only the first call can start the guide; the two
		// branches amount to IsTouchAble with any stream type but Loop.
		if(m_startedGuide == false)
		{
			m_startedGuide = true;

			bool isStartGuideOfStreamTouch = false;
			if(IsStreamTouch && StreamTouchType != StreamType.Loop && IsTouchAble)
			{
				isStartGuideOfStreamTouch = true;
			}
			else if(IsStreamTouch == false && IsTouchAble)
			{
				isStartGuideOfStreamTouch = true;
			}


			if(isStartGuideOfStreamTouch)
			{
				mDominoStickGuide.In_Play();
			}
		}

	}

	public void StopGuide()
	{
		mDominoStickGuide.In_Stop();
	}

	/// <summary>
	/// Any StopAllCoroutines on this stick cancels this timer, as Domino_Stick_Hamber_ImgChanger
	/// does before switching physics off itself.
	/// </summary>
	IEnumerator CoDelayInActivePhysics()
	{
		yield return new WaitForSeconds(GameSetting.DOMINO_PHYICS_OFF_TIME);
	
		InActivePhysics();
	}

	public void InActivePhysics()
	{
		ActivePhysics(false);
		// Disabling the center collider undoes ReadyToHit.
		col2dCenter.enabled = false;
		col2dStick.enabled = false;

		DisableNextLandCollider();

		mCanFixedUpdate = false;
		enabled = false;
	}

	public bool IsStreamEnd { get { return StreamTouchType == StreamType.End; } }

	public StreamType StreamTouchType
	{
		get { return mStreamTuouchType; }
		set { mStreamTuouchType = value; }
	}

	public bool IsStreamTouch { get { return StreamTouchType != StreamType.Null; } }

	public bool isBreakByDash { get; set; }

	public bool 	IsTouchDomino		{
										  	get { return mIsTouchDomino; }
										  	set { mIsTouchDomino = value; UpdateDisplay_TouchAble(); }
										}

	/// <summary>
	/// A touch domino stops being touchable once touched or broken by a dash.
	/// </summary>
	public bool 	IsTouchAble   		{ get { return IsTouchDomino && isBreakByDash == false && mIsTouched == false; } }

	//============================================================== default Func

	public override void ReadyToHit()
	{
		col2dCenter.enabled = true;
	}

	public override Vector3 GetViewPosition()
	{
		return GetPointOfCrash();
	}

	public override Vector3 GetHitBottom()
	{
		return tnHitBottom.position;
	}

	public override Vector3 GetCenter()
	{
		return mTnCenter.position;
	}

	public Vector2 GetPointOfCrash()
	{
		return PUtil.ShortestPointSegmentLine(hitLineStart, hitLineEnd, tnHitPoint.position);
	}

	public float GetTouchDistFromCenter()	// touchLinestart => center distance
	{
		// Returns the distance to the nearer end of the hit line: on a 4-unit line with the point
		// 3 from the start it is over half, so the result is 1.
		if(IsTouchOverHalf())
		{
			return (GetPointOfCrash() - hitLineEnd).magnitude;
		}

		return (GetPointOfCrash() - hitLineStart).magnitude;
	}

	public override float MovingDistToNextObject
	{
		get { return (GetPointOfCrash() - hitLineStart).magnitude; }
	}

	public float remainNextObejct 
	{
		get
		{
			float remain = (GetPointOfCrash() - hitLineEnd).sqrMagnitude;
			// Progress by squared distance: on a 4-unit line with 2 units left this is 1 - 4/16 =
			// 0.75, not 0.5.
			return 1f - (remain / mSqrHitLineDist);
		}
	}

	public override float 	RemainDistToNextObject
	{
		get { return (GetPointOfCrash() - hitLineEnd).magnitude; }
	}

	public float 			RemainSqrDistToNextObject
	{
		get { return (GetPointOfCrash() - hitLineEnd).sqrMagnitude; }
	}

	public bool IsTouchOverHalf()		// 전체 라인의 반을 넘었는가?
	{
		// Squared lengths are compared, so no square root is taken.
		if((GetPointOfCrash() - hitLineStart).sqrMagnitude >= mSqrHitLineDistHalf)
		{
			return true;
		}

		return false;
	}

	//=======================
	public Quaternion GetDominoPackStartRotation()
	{
		return mDominoPack.StartRotation;
	}

	void FixedUpdate()
	{
		if(mCanFixedUpdate == true)
		{
			// Stick
			if(mCheckingHit == true)
			{
				// MoveRotation takes degrees, so the stick turns by -dominoStickRotSpeed per
				// second of physics time; both branches rotate the same, and only this one tests
				// for arrival.
				rigied2DStick.MoveRotation( rigied2DStick.rotation + Time.fixedDeltaTime * -DominoRotationManager.Ins.dominoStickRotSpeed  );

				// Arrival means the crash point sits on hitLineEnd; because HitNext clears
				// mCheckingHit, the next pack is hit once per Play.
				if(RemainSqrDistToNextObject <= Mathf.Epsilon)
				{
					HitNext();
				}
			}	
			else
			{
				rigied2DStick.MoveRotation( rigied2DStick.rotation + Time.fixedDeltaTime * -DominoRotationManager.Ins.dominoStickRotSpeed  );
			}

		}
	}
		
	private void HitNext()
	{
		// Plays the hit effect at the tip, hits the next pack if there is one, fades the sprite
		// and raises onReachNextObject; the stick keeps rotating until InActivePhysics.
		EffectHit();

		mCheckingHit = false;

		if(DominoPack.NextPack != null)
		{
			DominoPack.NextPack.Hit();
		}

		FadeOutFaint();

		onReachNextObject();
	}

	private void FadeOutFaint()
	{
		if(spriteAlphaDomino != null)
		{
			spriteAlphaDomino.FadeOutFaint(GameSetting.DOMINO_FADE_OUT_TIME);
		}
	}

	//=========================================================================== 20150130 
	private void UpdateDisplay_TouchAble()
	{
		// The touch sprite shows only for an untouched touch domino; every other state shows
		// domino_n.
		if(mIsTouchDomino && !mIsTouched)
		{
			domino_t.SetActive(true);
			domino_n.SetActive(false);
			return;
		}

		domino_t.SetActive(false);
		domino_n.SetActive(true); 
	}

	//============================================================ 터치 가능 : 1형태
	public bool IsTouched { get { return mIsTouched; } set { mIsTouched = value; StopGuide(); UpdateDisplay_TouchAble(); } }
	//=========================================================================== 20150124
	internal void Touched_ByPress()
	{
		// Same effect as setting IsTouched to true.
		mIsTouched = true;
		StopGuide();
		UpdateDisplay_TouchAble();
	}
	public void  Touched_ByPressing()				// virtual PressAll => Touched_ByPressing
	{
		Touched_ByPress();
	}
	//=========================================================================== 
	public void BlowAwayNoraml()
	{
		blowAwayDominoNoraml.PlayForDomino();
		PlayTouchAudio();

		GameEffect.Ins.PlayStarExplosion( GetCenter() );

		onBlowAwayNormal();
	}

	/// <summary>
	/// Same shutdown as BlowAway_ByDash, but it blows away before disabling and leaves
	/// isBreakByDash and the touched flag unchanged.
	/// </summary>
	public void BLowAwayAll()
	{
		// touch blow away
		BlowAwayTouch();

		// normal blow away
		BlowAwayNoraml();

		mCheckingHit = false;
		enabled = false;
		mCanFixedUpdate = false;

		ActivePhysics(false);
		col2dStick.enabled = false;
		col2dCenter.enabled = false;

		rigied2DStick.freezeRotation = true;

		DisableNextLandCollider();

		onBlowAwayAll();
	}

	public void BlowAwayTouch()
	{
		blowAwayDomino.PlayForDomino();
		PlayTouchAudio();

		GameEffect.Ins.PlayStarExplosion( GetCenter() );

		onBlowAwayTouch();
	}

	public void Set_Root_LocalRotation(float _f)
	{
		// Replaces the stick body's local rotation with a Z angle in degrees.
		rigied2DStick.transform.localRotation = Quaternion.Euler(0, 0, _f);
	}

	/// <summary>
	/// 다음이 지렁이일 경우 충돌판정 제거
	/// </summary>
	private void DisableNextLandCollider()
	{
		// Only a next pack whose object is of type Toy has its land collider turned off.
		if(DominoPack.NextPack != null)
		{
			if(DominoPack.NextPack.dominoObject.dominoType == DominoType.Toy)
			{
				DominoPack.NextPack.Land.SetLandCollier(false);
			}
		}
	}

}
