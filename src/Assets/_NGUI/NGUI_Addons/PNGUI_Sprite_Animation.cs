/*
 * Cycles a UISprite through spriteNames, switching every intervalTime seconds of scaled or
 * unscaled time and wrapping back to the first name.
 */
using UnityEngine;

public class PNGUI_Sprite_Animation : MonoBehaviour
{
	float mNextTime;
	/// <summary>
	/// Starts at -1 so the first NextSprite call lands on index 0.
	/// </summary>
	int mStartIndex = -1;
	public bool playAutomatically = true;
	public bool useUnscaleTime;
	public float intervalTime = 0.05f;
	public UISprite uiSprite;
	public string[] spriteNames;

	void Start()
	{
		if(uiSprite == null)
		{
			uiSprite = GetComponent<UISprite>();
		}
	}

	void NextSprite()
	{
		mStartIndex ++;
		if(mStartIndex >= spriteNames.Length)mStartIndex = 0;
		mNextTime = intervalTime;
		uiSprite.spriteName = spriteNames[mStartIndex];
	}

	void Update()
	{
		if(useUnscaleTime)
		{
			// mNextTime starts at 0, so the first name is shown on the first frame.
			if(mNextTime <= 0)
			{
				NextSprite();
			}
			mNextTime -= Time.unscaledDeltaTime;
		}
		else
		{
			if(mNextTime <= 0)
			{
				NextSprite();
			}
			mNextTime -= Time.deltaTime;
		}

	}

}
