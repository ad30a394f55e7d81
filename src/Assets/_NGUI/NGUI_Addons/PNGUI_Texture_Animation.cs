/*
 * Plays textureForAnimation once on the UITexture each time the object is enabled, holding each
 * frame intervalTime real seconds.
 */
using System.Collections;
using UnityEngine;

public class PNGUI_Texture_Animation : MonoBehaviour
{
	public float intervalTime;
	public Texture2D[] textureForAnimation;
	public UITexture uiTexture;

	void Awake()
	{
		if(uiTexture == null)
		{
			uiTexture = GetComponent<UITexture>();
		}
	}

	void OnEnable()
	{
		Play();
	}

	public void Play()
	{
		if(uiTexture != null)
		{
			StartCoroutine(Routine_PlayTextureAnimation());
		}
	}

	IEnumerator Routine_PlayTextureAnimation()
	{
		int _index = 0;
		// The do-while shows index 0 before checking the length. After the last wait the object
		// turns itself off, so the next enable replays from the first texture.
		do{
			uiTexture.mainTexture = textureForAnimation[_index];
			yield return new WaitForSecondsRealtime(intervalTime);
		}while(++_index < textureForAnimation.Length);
		gameObject.SetActive(false);
	}
}
