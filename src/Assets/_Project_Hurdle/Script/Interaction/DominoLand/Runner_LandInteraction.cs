/*
 * Links a runner to land types. In_Play subscribes to the player's domino-change event, and
 * Out_Play unsubscribes. Each time the runner reaches a new domino on a land, the land type sets
 * the rotation manager to dash, back-dash or free speed.
 */
using UnityEngine;

public class Runner_LandInteraction : MonoBehaviour
{
    PFSM mFsm;

    GamePlayerInfo mInfo;

    private void Awake()
    {
        if (mFsm == null)
        {
            mFsm = PFSM.Get(gameObject, false);
        }
    }

    private void OnDestroy()
    {
        mFsm.ForceOut();
    }

    /// <summary>
    /// Creates a child GameObject under go and adds a fresh component to it; its Awake fetches the
    /// state machine.
    /// </summary>
    public static Runner_LandInteraction Get(GameObject go)
    {
        GameObject resGo = new GameObject("Runner_LandInteraction");
        resGo.transform.parent = go.transform;

        return resGo.AddComponent<Runner_LandInteraction>();
    }

    public void In_Play(GamePlayerInfo info)
    {
        if (mFsm.currentState == State.PLAY)
        {
            return;
        }

        mInfo = info;

        mFsm.ChangeState(State.PLAY, Out_Play);

        mInfo.onChangedDominoObject += OnChangedDominoObject; 
    }

    void Out_Play()
    {
        mInfo.onChangedDominoObject -= OnChangedDominoObject;
    }

    public void In_Stop()
    {
        if (mFsm.currentState == State.STOP)
        {
            return;
        }
        mFsm.ChangeState(State.STOP);
    }

    void OnChangedDominoObject(DominoObject obj)
    {
        // Dominoes whose pack has no land leave the current speed mode untouched.
        if (obj.DominoPack.DominoLand == null)
        {
            return;
        }

        LandType landType = obj.DominoPack.DominoLand.LandType;
        switch (landType)
        {
            case LandType.Dash:
                DominoRotationManager.Ins.SetSpeedForLandDash();
                break;
            case LandType.BackDash:
                DominoRotationManager.Ins.SetSpeedForLandBackDash();
                break;
            default:
                DominoRotationManager.Ins.SetLimitOff();
                break;
        }
    }
}
