/*
 * Holds the pools for touch-judgment and star-explosion effects. Initlize records the domino stick
 * id and fills both pools, and the Play methods pop an instance and start it. Each effect pushes
 * itself back through the public pool properties when it finishes, reaching them through the
 * singleton Ins.
 */
using UnityEngine;

public class GameEffect : MonoBehaviour
{
    int mDominoStickId = 1;
    public static GameEffect Ins { get; private set; }

    public GameObject mResEffectTouchJudgment;

    public GameObject mResEffectStarExplosion;

    public PObjPool<EffectTouchJudgment> mPoolEffectTouchJudgment = new PObjPool<EffectTouchJudgment>();
    public PObjPool<EffectStarExplosion> mPoolEffectStarExplosion = new PObjPool<EffectStarExplosion>();
        
    // Use this for initialization
    void Awake ()

    {
        Ins = this; 
    }

    void OnDestroy()
    {
        if(Ins == this)
        {
            Ins = null; 
        }
    }

    /// <summary>
    /// The id must be set before the pools are filled, because creating a star explosion may load
    /// its prefab by that id.
    /// </summary>
    public void Initlize(int dominoStickId)
    {
        mDominoStickId = dominoStickId;

        Make_EffectJudge();
        Make_EffectStarExplosion();
    }

    public void PlayEffectJudge(HitJudgeType type, Vector3 pos)
    {
        // Dash judgments have no popup.
        if(type == HitJudgeType.Dash)
        {
            return; 
        }

        mPoolEffectTouchJudgment.Pop().Play(type, pos);
    }

    public void PlayStarExplosion(Vector3 pos)
    {
        mPoolEffectStarExplosion.Pop().Play(pos);
    }

    public PObjPool<EffectStarExplosion> PoolEffectStarExplosion
    {
        get
        {
            return mPoolEffectStarExplosion;
        }
    }

    public PObjPool<EffectTouchJudgment> PoolEffectTouchJudgment
    {
        get
        {
            return mPoolEffectTouchJudgment;
        }
    }

    void Make_EffectJudge()
    {
        mPoolEffectTouchJudgment.Init(CreateItem_EffectTouchJudgment, 5, 5);
    }

    void Make_EffectStarExplosion()
    {
        mPoolEffectStarExplosion.Init(CreateItem_EffectStarExplosion, 5, 5);
    }

    EffectTouchJudgment CreateItem_EffectTouchJudgment()
    {
        if (mResEffectTouchJudgment == null)
        {
            mResEffectTouchJudgment = Resources.Load<GameObject>("Effect/EffectTouchJudgment");
        }

        GameObject go = Instantiate(mResEffectTouchJudgment, transform);
        // Created inactive under this object until it is popped and played.
        go.SetActive(false);
        return go.GetComponent<EffectTouchJudgment>();
    }

    EffectStarExplosion CreateItem_EffectStarExplosion()
    {
        if (mResEffectStarExplosion == null)
        {
            // Loaded only when no prefab is assigned, and id 3 formats as TouchEffect_03. Once
            // set, the prefab is kept, so a later Initlize with another id reuses it.
            mResEffectStarExplosion = Resources.Load<GameObject>("Effect/TouchEffect_" + mDominoStickId.ToString("00"));
        }

        GameObject go = Instantiate(mResEffectStarExplosion, transform);
        go.SetActive(false);
        return go.GetComponent<EffectStarExplosion>();
    }
}
