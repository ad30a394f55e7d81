/*
 * Throws the object once along an arc stepped each frame: gravity lowers the velocity, the
 * position moves by that velocity and the object spins, until duration ends and it is hidden.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 부서진 도미노(또는 장식)를 튕겨 날려 보내고, 화면 밖으로 떨어지면 숨깁니다.
/// </summary>
public class BlowAwayDomino : MonoBehaviour
{
	public Vector2 velocity = new Vector2(4f, 10f);
	public float gravity = 30f;
	public float angularSpeed = 720f;
	public float duration = 1f;

	private bool mPlayed;

	public void PlayForDomino()
	{
		// Later calls are ignored, so a second hit does not restart the flight.
		if (mPlayed)
		{
			return;
		}
		mPlayed = true;
		gameObject.SetActive(true);
		StartCoroutine(Co_BlowAway());
	}

	IEnumerator Co_BlowAway()
	{
		Transform tn = transform;
		// The launch velocity is turned by the object's rotation, so an unrotated object with (4,
		// 10) flies right and up.
		Vector3 v = tn.rotation * (Vector3)velocity;
		float time = 0;
		while (time < duration)
		{
			float dt = Time.deltaTime;
			time += dt;
			v.y -= gravity * dt;
			tn.position += v * dt;
			tn.Rotate(0, 0, -angularSpeed * dt);
			yield return null;
		}
		gameObject.SetActive(false);
	}
}
