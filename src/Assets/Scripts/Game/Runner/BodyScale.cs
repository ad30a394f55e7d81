using DG.Tweening;
using UnityEngine;

/// <summary>
/// 러너 몸을 늘이거나 누릅니다 (대쉬 시작: 납작하게, 따라가기: 원래대로).
/// </summary>
public class BodyScale : MonoBehaviour
{
	public float duration = 0.15f;

	private Tweener mTwn;

	public void ChangeScale(float _x, float _y)
	{
		PUtil.KillTween(ref mTwn);
		mTwn = transform.DOScale(new Vector3(_x, _y, 1f), duration);
	}
}
