using UnityEngine;

/// <summary>
/// 러너 몸의 효과: 초기화 때 지난 판의 효과(대쉬로 눌린 몸)를 되돌립니다.
/// </summary>
public class BodyEffect : MonoBehaviour
{
	public void In_Initlize(Runner _runner)
	{
		if (_runner.bodyScale != null)
		{
			_runner.bodyScale.ChangeScale(1f, 1f);
		}
	}
}
