/*
 * Pulses the sprite's alpha between 0 and 1 each frame as the absolute sine of time, so each cycle
 * lasts π / timeScale seconds.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class SimpleSpriteAlphaPingPong : MonoBehaviour
{
    public float timeScale = 1;

    SpriteRenderer mSpriteRenderer;

	void Start () {
        if (mSpriteRenderer == null) {
            mSpriteRenderer = GetComponent<SpriteRenderer>();
        }        
	}

	void Update () {
        mSpriteRenderer.color = PUtil.ChangeAlpha(mSpriteRenderer.color, Mathf.Abs(Mathf.Sin(Time.time * timeScale)));
    }
}
