using UnityEngine;

/// <summary>
/// Animator 를 감싸는 모션 재생기: 모션 이름이 Animator 의 트리거 이름입니다.
/// </summary>
public class PAnimator : MonoBehaviour
{
	private Animator mAnimator;

	private Animator animator
	{
		get
		{
			if (mAnimator == null)
			{
				mAnimator = GetComponentInChildren<Animator>();
			}
			return mAnimator;
		}
	}

	public void SetMotion(string _motion)
	{
		animator.SetTrigger(_motion);
	}

	public void MotionAttack()
	{
		SetMotion("attack");
	}

	public void Speed(float _speed)
	{
		animator.speed = _speed;
	}

	/// <summary> 클립 길이 (초) </summary>
	public float GetLength(string _clip)
	{
		return PUtil.GetAnimationLength(animator, _clip);
	}
}
