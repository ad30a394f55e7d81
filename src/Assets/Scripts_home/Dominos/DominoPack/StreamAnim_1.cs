/*
 * A sprite swap played by a stream land: StepOn activates the object, caches its SpriteRenderer on
 * first use, and shows st2, then st3 after 0.2 s. Hide stops that swap and deactivates the object.
 */
using System.Collections;
using UnityEngine;

public class StreamAnim_1 : MonoBehaviour
{
    public Sprite st1;
    public Sprite st2;
    public Sprite st3;

    internal void StepOn()
    {
        gameObject.SetActive(true);

        if (mySpriteRenderer == null)
        {
            mySpriteRenderer = GetComponent<SpriteRenderer>();
        }
        StartCoroutine(ChangeSprite());
    }

    IEnumerator ChangeSprite()
    {
        mySpriteRenderer.sprite = st2;
        yield return new WaitForSeconds(0.2f);
        mySpriteRenderer.sprite = st3;
    }

    SpriteRenderer mySpriteRenderer;

    internal void StepOut()
    {
    }

    internal void Hide()
    {
        StopAllCoroutines();

        gameObject.SetActive(false);
    }
}
