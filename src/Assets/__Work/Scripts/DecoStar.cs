/*
 * Makes a star twinkle at random. After a 1–10 s delay it loops: it picks a sprite, a scale and a
 * spot in the upper view, fades in while rotating, holds, fades out and waits. The FSM check keeps
 * Start and OnEnable from launching the loop twice. OnDisable sets the state back to STOP so that
 * re-enabling restarts it.
 */
using System.Collections;
using UnityEngine;

public class DecoStar : MonoBehaviour {

	FSM fsm = new FSM();

	public SpriteRenderer mySpriteRenderer;
	public AnimSpriteAlpha animSpriteAlpha;
	public AnimRotate animRotate;

	public Sprite starSprite1;
	public Sprite starSprite2;

	// Use this for initialization
	void Start() {
		Play();
	}

	private void OnEnable() {
		Play();
	}

	private void OnDisable() {
		Stop();
	}

	void Stop() {
		if(fsm.currentState == State.PLAY ) {
			fsm.ChangeState(State.STOP, null);
		}
	}

	void Play() {
		if(fsm.currentState == State.STOP || fsm.currentState == State.NONE ) {
			fsm.ChangeState(State.PLAY, ()=>StopAllCoroutines() );
			SpriteAlphaZero();
			StartCoroutine(PlayRoutine());
		}
	}

	void SpriteAlphaZero() {
		mySpriteRenderer.color = PUtil.ChangeAlpha(mySpriteRenderer.color, 0f);
	}

	IEnumerator PlayRoutine() {
		yield return new WaitForSeconds( Random.Range(1f, 10f));

		while(true) {
			ChangeSpriteRandom();
			ScaleRandom();
			RandomPosition();

			float fadeTime = 1f;
			animSpriteAlpha.FadeIn(fadeTime);
			animRotate.Play( -45 );
			// The wait includes the 1 s fade-in, so the star stays fully visible for 3–6 s.
			yield return new WaitForSeconds(fadeTime + Random.Range(3f, 6f));

			animSpriteAlpha.FadeOut(fadeTime);
			yield return new WaitForSeconds(fadeTime);
			animRotate.Stop();
			yield return new WaitForSeconds(fadeTime + Random.Range(2f, 5f));
		}
	}

	void RandomPosition() {
		Vector3 per = new Vector3();
		per.x = Random.Range(0f, 1f);
		// A viewport y starting at 0.4 keeps stars in the top 60% of the view.
		per.y = Random.Range(0.4f, 1f);
		Vector3 wp = PGameCam.Ins.Cam.ViewportToWorldPoint(per);
		wp.z = 0;
		transform.position = wp;
		wp = transform.localPosition;
		wp.z = 0;
		transform.localPosition = wp;
	}

	void ScaleRandom() {
		float scale = Random.Range(0.25f, 1f);
		mySpriteRenderer.transform.localScale = new Vector3(scale, scale, scale);
	}

	void ChangeSpriteRandom() {
		// The integer Range excludes its max, so this is a 50/50 pick.
		if(Random.Range(0, 2) == 0) {
			mySpriteRenderer.sprite = starSprite1;
		} else {
			mySpriteRenderer.sprite = starSprite2;
		}
	}






}
