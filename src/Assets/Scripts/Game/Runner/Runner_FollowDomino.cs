using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 도미노 스틱을 대쉬하지 않고 따라 달리는 정령의 이동을 담당합니다.
/// </summary>
public class Runner_FollowDomino : MonoBehaviour
{
    private Transform target;
    private Runner mRunner;

    private DominoObject mLastTouch_dominoObject;

    /// <summary>
    /// Destroying this component forces the runner's state machine out of its current state.
    /// </summary>
    private void OnDestroy()
    {
       this.mRunner.fsm.ForceOut();
    }
    /// <summary>
    /// Creates a new child object on every call.
    /// </summary>
    public static Runner_FollowDomino Get(GameObject go)
    {
        GameObject _go = new GameObject("Runner_FollowDomino");
        _go.transform.parent = go.transform;
        return _go.AddComponent<Runner_FollowDomino>();
    }

    public void Initlize(Runner runner)
    {
        mRunner = runner;
        target = mRunner.transform;
    }

    private void OnChangedDomino()
    {
    }

    public bool isActive { get; private set; }
    /// <summary>
    /// 도미노 스틱을 대쉬하지 않는 달리기 상태입니다. <br /> 
    /// State.RUNNER_HIDE 상태에서만 Switching 가능 합니다.
    /// Vfx Runner_RenderDominoTouching 이 No_Touch 상태가 됩니다.
    /// 캐릭터는 Active = true 입니다.
    /// 캐릭터의 1) 위치 2) 몸통 회전 3) Animation을 담당합니다.
    /// 대쉬 기능 Runner_Dash 은 Active = false 입니다.
    /// 달리기 기능 Runner_FollowDomino 은 Active = true 입니다.
    /// </summary>
    public void In_FollowDomino()
    {
        // A second start while already following is ignored.
        if (isActive == true) return;
        isActive = true;


        StartCoroutine(Co_Play());
    }

    /// <summary>
    /// 정령 상태 추적을 종료합니다.
    /// </summary>
    public void Out_Follow()
    {
        if (isActive == false) return;
        isActive = false;

        StopAllCoroutines();
    }

    /// <summary>
    /// Each frame it eases the runner toward the last played stick's crash point with
    /// TightType.None. When the last object is null or not a Stick, it hides the runner and ends.
    /// </summary>
    private IEnumerator Co_Play()
    {
        if (mRunner.IsHideBody)
        {
            mRunner.runnerDash.PlayEffect_Pang();
            mRunner.ShowBody();
        }

        mRunner.anim.MotionAttack();
        mRunner.anim.Speed(.5f);

        GamePlayerInfo _prInfo = GamePlayerInfo.GetPlayerInfo(mRunner.onwer);
        Transform _tn = this.mRunner.transform;

        while (true)
        {
            if (_prInfo.lastPlayObject != null)
            {
                if (mLastTouch_dominoObject != _prInfo.lastPlayObject)
                {
                    mLastTouch_dominoObject = _prInfo.lastPlayObject;
                }

                if (_prInfo.lastPlayObject.dominoType == DominoType.Stick)
                {
                    DominoStick _domino = _prInfo.lastPlayObject as DominoStick;
                    Runner.SetTRS(
                                        _tn
                                        , _domino.GetPointOfCrash()
                                        , _domino.GetDominoPackStartRotation()
                                        , TightType.None);
                }
                else
                {
                    OutWithHide();
                    yield break;
                }
            }
            else
            {
                OutWithHide();
                yield break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// isActive is cleared before In_Hide. The Out_Follow that runs on leaving FOLLOW then returns
    /// early, and the coroutine ends through its own yield break.
    /// </summary>
    private void OutWithHide()
    {
        isActive = false;
        mRunner.In_Hide();
    }
}
