using UnityEngine;

/// <summary>
/// 빈칸: 도미노가 없는 칸. 넘어지지 않고, 러너(DominoRider)가 밟고 지나갑니다.
/// </summary>
public class DominoEmpty : DominoObject
{
	public override DominoType dominoType { get { return DominoType.Empty; } }

	public override float MovingDistToNextObject { get { return 0; } }
	public override float RemainDistToNextObject { get { return 0; } }

	public override Vector3 GetViewPosition() { return transform.position; }
	public override Vector3 GetHitBottom() { return transform.position; }
	public override Vector3 GetCenter() { return transform.position; }

	// 빈칸에 닿은 타격(토이, 대쉬 끝)은 다음 팩으로 넘어갑니다. 라이더는 스스로 다음 칸으로 갑니다.
	public override void Play() { SetLastObject(); StartCoroutine(Co_HitNextPack()); }
	public override void PlayManual() { Play(); }
	public override void PlayByDash() { SetLastObject(); }
	internal override void PlayByRide() { SetLastObject(); }

	// 칠 것이 없으므로 충돌 준비도 없습니다.
	public override void ReadyToHit() { }
}
