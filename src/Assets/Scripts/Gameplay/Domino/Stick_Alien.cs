/*
 * Shows the alien body only when the stick is a touch domino after Initlize, and hides it when
 * touch is cancelled. Each blow-away event plays blowAwayDomino. BLowAwayAll and BlowAway_ByDash
 * raise the touch, normal and all events in turn, so one break plays it three times.
 */
using UnityEngine;

//==============================================================  

[RequireComponent(typeof(DominoStick))]
public class Stick_Alien : MonoBehaviour
{
	private DominoStick myStick;
	public BlowAwayDomino blowAwayDomino;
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
		body.gameObject.SetActive(false);
	}

	private void OnStick_BlowAwayTouch()
	{
		blowAwayDomino.PlayForDomino();
	}

	private void OnStick_BlowAwayNormal()
	{
		blowAwayDomino.PlayForDomino();
	}

	private void OnStick_BlowAwayAll()
	{
		blowAwayDomino.PlayForDomino();
	}

	private void OnStick_Initlized()
	{
		body.gameObject.SetActive(myStick.IsTouchDomino);
	}

}
