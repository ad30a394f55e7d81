/*
 * Starts the guides on stick dominoes ahead of a player's chain. In_Play does nothing while
 * already in PLAY. Otherwise it records the owner of the start domino and subscribes to that
 * owner's new-hit event. It then starts guides on the start domino and on any sticks among up to
 * ten following objects. Each later hit starts guides on the sticks among the next ten non-empty
 * objects, and Out_Play, passed in with the PLAY state, removes the subscription.
 */
using UnityEngine;

public class DominoGuideLine : MonoBehaviour
{
    public static DominoGuideLine Ins { get; private set; }

    PFSM mFsm;
    private void Awake()
    {
        Ins = this;
        mFsm = gameObject.AddComponent<PFSM>();
    }

    private void OnDestroy()
    {
        if (Ins == this)
        {
            Ins = null;
        }
    }

    public PlayerType onwer { get; private set; }

    public void In_Play(DominoObject startDominoObject)
    {
        if (mFsm.currentState == State.PLAY)
        {
            return;
        }
        onwer = startDominoObject.onwer;
        mFsm.ChangeState(State.PLAY, Out_Play);

        GamePlayEvent.GetInstance(onwer).onNewHitDominoPack += OnNewHitDominoPack;

        if (startDominoObject.dominoType == DominoType.Stick)
        {
            (startDominoObject as DominoStick).StartGuide();
        }
        // Every following object is counted, empty ones included, so at most ten objects past the
        // start are checked; the loop stops early when the chain ends.
        for (int k = 0; k < 10; k++)
        {
            if (startDominoObject == null || startDominoObject.DominoPack.NextPack == null)
            {
                break;
            }
            startDominoObject = startDominoObject.DominoPack.NextPackOjbect;
            if (startDominoObject != null && startDominoObject.dominoType == DominoType.Stick)
            {
                (startDominoObject as DominoStick).StartGuide();
            }
        }
    }

    private void Out_Play()
    {
        StopAllCoroutines();

        // The unsubscribe is skipped when no event object is returned for the owner.
        var gameEvent = GamePlayEvent.GetInstance(onwer);
        if (gameEvent != null)
        {
            gameEvent.onNewHitDominoPack -= OnNewHitDominoPack;
        }

    }

    private void OnNewHitDominoPack(DominoPack pack)
    {
        int k = 0;
        while (k < 10)
        {
            if (pack == null || pack.dominoObject == null)
            {
                break;
            }
            // Empty objects are skipped without counting, so ten non-empty objects are checked,
            // starting with the hit pack itself.
            if (pack.dominoObject.dominoType == DominoType.Empty)
            {
                pack = pack.NextPack;
                continue;
            }
            if (pack.dominoObject.dominoType == DominoType.Stick)
            {
                // The unchecked stick accessor is reached only after the type test confirms a
                // Stick.
                pack.DominoStick_unSafe.StartGuide();
            }
            pack = pack.NextPack;
            k++;
        }
    }
}
