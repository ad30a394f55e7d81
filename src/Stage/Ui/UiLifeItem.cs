/*
 * One heart in the life display, with the heart and its screen sprite always set to the same fill.
 */
using UnityEngine;

public class UiLifeItem : MonoBehaviour
{
	public UISprite stHeart;
	public UISprite stHeartScreen;
	//---------------------------------------------
	public Animator animHeart;

	//---------------------------------------------
	public void SetFull()
	{
		stHeart.fillAmount = 1;
		stHeartScreen.fillAmount = 1;
	}

	public void SetEmpty()
	{
		stHeart.fillAmount = 0;
		stHeartScreen.fillAmount = 0;
	}

	public float HeartPersent
	{
		set
		{
			// Only a drop fires the damaged trigger, for example 1 to 0.5; SetFull and SetEmpty
			// change the fill without it.
			if (value < stHeart.fillAmount)
			{
				animHeart.SetTrigger("damaged");
			}
			stHeart.fillAmount = value;
			stHeartScreen.fillAmount = value;
		}
	}
}
