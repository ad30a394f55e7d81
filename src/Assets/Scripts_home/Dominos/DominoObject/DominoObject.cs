using System.Collections;
using UnityEngine;

/// <summary>
/// 도미노팩 한 칸에 서 있는 오브젝트 (스틱, 토이, 빈칸).
/// hit line: 이 오브젝트의 바닥(GetHitBottom)에서 다음 오브젝트의 바닥까지. 넘어지는 점(crash)과 러너가 이 선을 따라 갑니다.
/// </summary>
public abstract class DominoObject : MonoBehaviour
{
	/// <summary> 마지막으로 플레이된 오브젝트 (로컬 화면용) </summary>
	public static DominoObject LastPlayObject { get; set; }

	public abstract DominoType dominoType { get; }

	public PlayerType onwer { get; private set; }

	public DominoPack mDominoPack;

	public DominoPack DominoPack
	{
		get { return mDominoPack; }
		set { mDominoPack = value; }
	}

	public Vector2 hitLineStart { get; private set; }
	public Vector2 hitLineEnd { get; private set; }

	/// <summary> 이미 플레이되어 지나간 오브젝트 </summary>
	public bool isPassed { get; private set; }

	public virtual void Initlize(PlayerType onwer)
	{
		this.onwer = onwer;
		isPassed = false;

		hitLineStart = GetHitBottom();
		DominoObject next = mDominoPack.NextPackOjbect;
		hitLineEnd = next != null ? (Vector2)next.GetHitBottom() : hitLineStart;
	}

	/// <summary> hit line 전체 길이 </summary>
	public virtual float TotalDistToNextObject { get { return (hitLineEnd - hitLineStart).magnitude; } }
	/// <summary> hit line 에서 이미 지나간 거리 </summary>
	public abstract float MovingDistToNextObject { get; }
	/// <summary> hit line 에서 다음 오브젝트까지 남은 거리 </summary>
	public abstract float RemainDistToNextObject { get; }

	public abstract Vector3 GetViewPosition();
	public abstract Vector3 GetHitBottom();
	public abstract Vector3 GetCenter();

	public abstract void Play();
	public abstract void PlayManual();
	public abstract void PlayByDash();
	internal abstract void PlayByRide();
	public abstract void ReadyToHit();

	/// <summary> 이 오브젝트가 플레이 되었음: 플레이어의 마지막 오브젝트가 됩니다. </summary>
	protected void SetLastObject()
	{
		isPassed = true;
		LastPlayObject = this;

		GamePlayerInfo info = GamePlayerInfo.GetPlayerInfo(onwer);
		if (dominoType != DominoType.Empty)
		{
			info.lastDominoObject_stickOrToy = this;
		}
		info.lastPlayObject = this;
	}

	/// <summary> 다음 프레임에 다음 팩을 칩니다 (이 팩의 타격 이벤트가 다음 팩보다 먼저 나가도록). </summary>
	protected IEnumerator Co_HitNextPack()
	{
		yield return null;
		if (mDominoPack.NextPack != null)
		{
			mDominoPack.NextPack.HitManual();
		}
	}
}
