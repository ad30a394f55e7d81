/*
 * Switches the skiman sprites as its stick moves through its events. Initlize sets the ready and
 * stand-hit images, falling down swaps the normal renderer to standing, and each blow-away event
 * sets its own renderer's blow-away image, with the all event setting both. RequireComponent keeps
 * the DominoStick that GetComponent fetches in Awake on the same object.
 */
#pragma warning disable 649
using UnityEngine;

//==============================================================  
[RequireComponent(typeof(DominoStick))]
public class Stick_SkimanImageChanger : MonoBehaviour
{
	private DominoStick myStick;
	public Sprite skiman_ready;
	public Sprite skiman_stand_normal;
	public Sprite skiman_stand_hit;

	public Sprite skiman_blowAwayNormal;
	public Sprite skiman_blowAwayHit;

	public SpriteRenderer skimanRenderer_normal;
	public SpriteRenderer skimanRenderer_touch;

	void Awake()
	{
		if(myStick == null)
		{
			myStick = GetComponent<DominoStick>();
		}

		myStick.onInitlize += OnStick_Initlized;
		myStick.onFallDown += OnStick_FallDown;

		myStick.onBlowAwayAll += OnStick_BlowAwayAll;
		myStick.onBlowAwayNormal += OnStick_BlowAwayNormal;
		myStick.onBlowAwayTouch += OnStick_BlowAwayTouch;
	}

	private void OnStick_Initlized()
	{
		skimanRenderer_normal.sprite = skiman_ready;
		skimanRenderer_touch.sprite = skiman_stand_hit;
	}

	private void OnStick_FallDown()
	{
		skimanRenderer_normal.sprite = skiman_stand_normal;
	}

	private void OnStick_BlowAwayAll()
	{
		OnStick_BlowAwayNormal();
		OnStick_BlowAwayTouch();
	}

	private void OnStick_BlowAwayNormal()
	{
		skimanRenderer_normal.sprite = skiman_blowAwayNormal;
	}

	private void OnStick_BlowAwayTouch()
	{
		skimanRenderer_touch.sprite = skiman_blowAwayHit;
	}

}
