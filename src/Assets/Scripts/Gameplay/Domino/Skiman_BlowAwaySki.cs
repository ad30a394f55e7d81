/*
 * Plays the ski blow-away on the stick's fall-down and on each of its blow-away events. The stick
 * is found through PUtil.FindRoot when Awake first runs.
 */
#pragma warning disable 649
using UnityEngine;

public class Skiman_BlowAwaySki : MonoBehaviour
{
	private DominoStick myStick;
	public Transform mySki;
	public BlowAwayDomino myBlowAway;

	void Awake()
	{
		if(myStick == null)
		{
			myStick = PUtil.FindRoot<DominoStick>(transform);
		}

		myStick.onInitlize += OnStick_Initlized;
		myStick.onFallDown += OnStick_BlowAway;

		myStick.onBlowAwayAll += OnStick_BlowAway;
		myStick.onBlowAwayNormal += OnStick_BlowAway;
		myStick.onBlowAwayTouch += OnStick_BlowAway;
	}

	private void OnStick_Initlized()
	{
	}

	private void OnStick_BlowAway()
	{
		myBlowAway.PlayForDomino();
	}

}
