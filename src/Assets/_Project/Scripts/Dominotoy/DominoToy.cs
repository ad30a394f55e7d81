using UnityEngine;

/// <summary>
/// 토이: 도미노 사이에 놓인 장난감. 자기 동작이 끝나면 다음 팩을 칩니다 (DominoToy_* 들).
/// 이 클래스 그대로 쓰는 토이: 미니게임 시작 (GameSetting.DOMINO_TOY_MINIGAME), 스테이지 끝 (GameSetting.DOMINO_TOY_EXIT).
/// </summary>
public class DominoToy : DominoObject
{
	[Header("-토이 정보-")]
	public int toyId;

	public bool mIsDashAble = true;

	/// <summary> 부활 후 첫 타격에서 카메라가 토이에 바로 붙습니다. </summary>
	public bool isCameraFollowTight;

	public override DominoType dominoType { get { return DominoType.Toy; } }

	/// <summary> 토이가 움직이는 동안 터치로 대쉬를 모을 수 있는가 (미니게임, 끝 토이는 아님) </summary>
	public bool isDashAble
	{
		get { return mIsDashAble && toyId != GameSetting.DOMINO_TOY_MINIGAME && toyId != GameSetting.DOMINO_TOY_EXIT; }
	}

	/// <summary> 다음 팩을 향하도록 회전 (기본: 팩의 회전 그대로) </summary>
	public virtual void InitlizeRotation()
	{
		transform.localRotation = Quaternion.identity;
	}

	/// <summary> 게임이 끝나면 토이의 동작을 멈춥니다. </summary>
	public virtual void InActive()
	{
		StopAllCoroutines();
		enabled = false;
	}

	public override float MovingDistToNextObject { get { return 0; } }
	public override float RemainDistToNextObject { get { return 0; } }

	public override Vector3 GetViewPosition() { return transform.position; }
	public override Vector3 GetHitBottom() { return transform.position; }
	public override Vector3 GetCenter() { return transform.position; }

	public override void Play()
	{
		SetLastObject();

		if (toyId == GameSetting.DOMINO_TOY_MINIGAME)
		{
			GameManager.Ins.In_MiniGame();
		}
		else if (toyId == GameSetting.DOMINO_TOY_EXIT)
		{
			PlayManager.GetInstance(onwer).GameEnd_00(false);
		}
		else
		{
			StartCoroutine(Co_HitNextPack());
		}
	}

	public override void PlayManual() { Play(); }
	public override void PlayByDash() { Play(); }
	internal override void PlayByRide() { Play(); }
	public override void ReadyToHit() { }
}
