using UnityEngine;

/// <summary>
/// 유령 손: 손들이 도미노를 차례로 건네며 피아노를 치고, 마지막 손이 다음 팩을 칩니다.
/// </summary>
public class DominoToy_GhostHands : DominoToy
{
	[Header("-수동연결-")]
	public Transform mTnHitBottom;
	public DominoToy_GhostHands_Hand firstHands;
	public GameObject m_domino;

	/// <summary> 지금 도미노를 든 손 (카메라가 따라감) </summary>
	public Transform viewHands;

	public override Vector3 GetHitBottom() { return mTnHitBottom.position; }
	public override Vector3 GetCenter() { return viewHands != null ? viewHands.position : transform.position; }
	public override Vector3 GetViewPosition() { return GetCenter(); }

	public override void Play()
	{
		SetLastObject();

		DominoToy_GhostHands_Hand.audioIndex = 0;
		firstHands.SetDomino(m_domino);
		firstHands.Play();
	}

	internal void LastHandsFinished()
	{
		PGameCam.Ins.ShakeCamera();

		DominoPack.NextPack.HitManual();
	}
}
