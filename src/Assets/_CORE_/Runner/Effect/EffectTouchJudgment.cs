/*
 * Pooled hit-judgment popup that shows the sprite for a judgment type one unit above a position.
 * After a second it hides itself and returns to its pool.
 */
using UnityEngine;
using System.Collections;

public class EffectTouchJudgment : MonoBehaviour
{
    [Header("-수동연결-")]
    public Sprite mStMiss;
    public Sprite mStBad;
    public Sprite mStGood;
    public Sprite mStPerfect;

    public SpriteRenderer mSpriteRenderer;
    public Transform mTn;

    public void Play(HitJudgeType type, Vector3 pos)
    {
        // Types without a case, such as Dash, leave whatever sprite was shown last.
        switch(type)
        {
            case HitJudgeType.Miss: mSpriteRenderer.sprite = mStMiss; break;
            case HitJudgeType.Bad: mSpriteRenderer.sprite = mStBad; break;
            case HitJudgeType.Good: mSpriteRenderer.sprite = mStGood; break;
            case HitJudgeType.Perfect: mSpriteRenderer.sprite = mStPerfect; break;
        }

        mTn.position = pos + new Vector3(0, 1.0f, 0);
        // Activated before StartCoroutine, since Unity cannot start a coroutine on an inactive
        // object.
        gameObject.SetActive(true);

        StartCoroutine(CoPlay());
    }

    IEnumerator CoPlay()
    {
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);

        GameEffect.Ins.PoolEffectTouchJudgment.Push(this);
    }

}
