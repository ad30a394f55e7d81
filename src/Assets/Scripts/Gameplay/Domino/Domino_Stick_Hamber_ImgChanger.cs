/*
 * When the parent stick reaches the next object, swaps the sprite, cancels its pending physics-off
 * timer, switches physics off at once and sets its body rotation to zero.
 */
#pragma warning disable 649
using UnityEngine;

public class Domino_Stick_Hamber_ImgChanger : MonoBehaviour
{
	private DominoStick m_dominoStick;
	public SpriteRenderer target;
	public Sprite willChangeImage;

	// Use this for initialization
	void Start ()
	{
		m_dominoStick = GetComponentInParent<DominoStick>();

		m_dominoStick.onReachNextObject += OnReachNextObject;
	}

	void OnReachNextObject()
	{
		target.sprite = willChangeImage;
		m_dominoStick.StopAllCoroutines();
		m_dominoStick.InActivePhysics();
		m_dominoStick.Set_Root_LocalRotation( 0 );
	}

}
