using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 포물선 비행: 지금 위치에서 목표까지 (출발, 도착 중 높은 쪽보다 height 만큼 높은 꼭짓점), 중력 gravity 로 날아갑니다.
/// </summary>
public class Domino_Bow_Move : MonoBehaviour
{
	/// <summary> 비행 진행률 0 ~ 1 </summary>
	public float process { get; private set; }

	public void Play(Vector3 _target, float _height, float _gravity, Action _onFinish)
	{
		StopAllCoroutines();
		StartCoroutine(Co_Play(_target, _height, _gravity, _onFinish));
	}

	IEnumerator Co_Play(Vector3 _target, float _height, float _gravity, Action _onFinish)
	{
		Vector3 start = transform.position;
		float top = Mathf.Max(start.y, _target.y) + _height;
		float vy = Mathf.Sqrt(2f * _gravity * (top - start.y));
		float duration = vy / _gravity + Mathf.Sqrt(2f * (top - _target.y) / _gravity);
		float time = 0;
		process = 0;

		while (time < duration)
		{
			time += Time.deltaTime;
			float t = Mathf.Min(time, duration);
			process = t / duration;
			Vector3 pos = Vector3.Lerp(start, _target, process);
			pos.y = start.y + vy * t - 0.5f * _gravity * t * t;
			transform.position = pos;
			yield return null;
		}

		transform.position = _target;
		process = 1;
		if (_onFinish != null)
		{
			_onFinish();
		}
	}
}
