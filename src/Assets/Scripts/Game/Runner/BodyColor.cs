/*
 * Flashes every child SpriteRenderer, inactive ones included, to one colour, then restores the
 * colours saved by Initlize. Initlize must run first: until then the arrays are empty and Flash
 * changes nothing.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 러너 몸을 캐릭터 색으로 잠깐 번쩍이게 합니다 (판정 Perfect/Good/Bad).
/// </summary>
public class BodyColor : MonoBehaviour
{
	private Color mFlashColor = Color.white;
	private SpriteRenderer[] mRenderers = new SpriteRenderer[0];
	private Color[] mColors = new Color[0];

	public void Initlize(Color _flashColor)
	{
		mFlashColor = _flashColor;
		mRenderers = GetComponentsInChildren<SpriteRenderer>(true);
		mColors = new Color[mRenderers.Length];
		for (int i = 0; i < mRenderers.Length; i++)
		{
			mColors[i] = mRenderers[i].color;
		}
	}

	public void Flash(float _seconds)
	{
		// Cancels an earlier pending restore, so a new flash lasts its full time instead of ending
		// early.
		StopAllCoroutines();
		SetColor(true);
		StartCoroutine(Co_Restore(_seconds));
	}

	IEnumerator Co_Restore(float _seconds)
	{
		yield return new WaitForSeconds(_seconds);
		SetColor(false);
	}

	private void SetColor(bool _flash)
	{
		for (int i = 0; i < mRenderers.Length; i++)
		{
			if (mRenderers[i] != null)
			{
				mRenderers[i].color = _flash ? mFlashColor : mColors[i];
			}
		}
	}
}
