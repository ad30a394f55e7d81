/*
 * Swaps the stick's visible sprite for a ghost effect when the stick is blown away. Initlize shows
 * spriteNormal only for touch dominoes, and cancelling touch hides it. Any blow-away event hides
 * the sprite, then detaches and activates the effect.
 */
#pragma warning disable 649
using UnityEngine;

public class Stick_GhostEffect : MonoBehaviour
{
	private DominoStick myStick;
	public GameObject effect;
	public GameObject spriteNormal;
	public Transform body;

	void Awake()
	{
		if(myStick == null)
		{
			myStick = GetComponentInParent<DominoStick>();
		}

		myStick.onInitlize += OnStick_Initlized;

		myStick.onBlowAwayAll += OnStick_BlowAwayAll;
		myStick.onBlowAwayNormal += OnStick_BlowAwayNormal;
		myStick.onBlowAwayTouch += OnStick_BlowAwayTouch;

		myStick.onCancelTouchDomino += OnStick_CancelTouchDomino;
	}

	void OnStick_CancelTouchDomino()
	{
		spriteNormal.SetActive(false);
	}

	private void OnStick_BlowAwayTouch()
	{
		spriteNormal.SetActive(false);
		// Detaching keeps the effect's world position, so it no longer follows the stick.
		effect.transform.SetParent(null);
		effect.SetActive(true);
	}

	private void OnStick_BlowAwayNormal()
	{
		spriteNormal.SetActive(false);
		effect.transform.SetParent(null);
		effect.SetActive(true);
	}

	private void OnStick_BlowAwayAll()
	{
		spriteNormal.SetActive(false);
		effect.transform.SetParent(null);
		effect.SetActive(true);
	}

	private void OnStick_Initlized()
	{
		spriteNormal.SetActive(myStick.IsTouchDomino);
	}

}
