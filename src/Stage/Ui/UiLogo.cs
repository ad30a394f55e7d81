/*
 * Plays the logo animation once and, after the animation's length has passed, hands the stored
 * callback to PUtil.Toss. Initlize reads that length from the Animator's play clip; without that
 * call the default of 2 seconds is used.
 */
using System.Collections;
using UnityEngine;

public class UiLogo : MonoBehaviour
{
	public static UiLogo Ins { get; private set; }
	//------------------------------------------
	[Header("-수동연결-")]
	public Transform mBody;
	public Animator mAnim;
	//----------------------------------------
	private void Awake()
	{
		Ins = this;
		mBody.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
	private void OnDestroy()
	{
		if (Ins == this)
		{
			Ins = null;
		}
	}
	//--------------------------------------------
	public void Initlize()
	{
		CatchAnimationLength();
	}
	//---------------------------------------------
	System.Action OnDissMissEnd;
	//---------------------------------------------
	public void BringIn(System.Action onDissMissEnd)
	{
		OnDissMissEnd = onDissMissEnd;
		gameObject.SetActive(true);
		StartCoroutine(Co_BringIn());
	}

	private IEnumerator Co_BringIn()
	{
		PlayAnimation_Logo();
		// WaitForSeconds runs on scaled time, so a zero time scale holds the callback back.
		yield return new WaitForSeconds(this.mAnimLength_play);
		PUtil.Toss(OnDissMissEnd);
	}

	private void CatchAnimationLength()
	{
		mAnimLength_play = PUtil.GetAnimationLength(mAnim, "play");
	}

	private void PlayAnimation_Logo()
	{
		mAnim.SetTrigger("play");
	}

	private float mAnimLength_play = 2;
	//---------------------------------------------
}
