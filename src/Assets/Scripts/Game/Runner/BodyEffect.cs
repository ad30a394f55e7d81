using UnityEngine;

/// <summary>
/// 러너 몸의 효과: 초기화 때 지난 판의 효과(대쉬로 눌린 몸)를 되돌립니다.
/// </summary>
public class BodyEffect : MonoBehaviour
{
	public Runner runner { get; private set; }

	public void In_Initlize(Runner _runner)
	{
		runner = _runner;

		if (runner.bodyScale != null)
		{
			runner.bodyScale.ChangeScale(1f, 1f);
		}
	}
}
