/*
 * Plays a looping one-shot effect when its stick starts falling. DominoStick.Initlize_Effect_9
 * calls Initzlie, and mAddEvent keeps the onFallDown handler attached at most once until OnDestroy
 * removes it.
 */
using UnityEngine;

//=========================================================
public class StickEffect_Starter : MonoBehaviour
{
	private DominoStick myStick;
	public EffectOneShot_Loop effectOneShot_loop;
	bool mAddEvent;

	internal void Initzlie(DominoStick _stick)
	{
		myStick = _stick;
		AddEvent();

		effectOneShot_loop.Initlize();
	}

	void OnPlay()
	{
		if(effectOneShot_loop != null)
		{
			effectOneShot_loop.Play();
		}
	}

	void AddEvent()
	{
		if(!mAddEvent)
		{
			mAddEvent = true;
			myStick.onFallDown += OnPlay;
		}
	}

	void RevEvent()
	{
		if(mAddEvent)
		{
			mAddEvent = false;

			if(myStick != null)
			{
				myStick.onFallDown -= OnPlay;
			}
		}
	}

	void OnDestroy()
	{
		RevEvent();
	}
}
