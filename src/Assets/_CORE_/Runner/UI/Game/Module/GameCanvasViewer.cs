/*
 * Plays a one-time overview of the local player's pipe. Play blinds the screen, then
 * Play_BlindInAfter scales the pipe to fit and puts the camera at its left edge. The blind lifts
 * and the camera scrolls right until it arrives or Skip is called. The callback passed to Play
 * then runs, and Stop resets the state so Play can run again.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameCanvasViewer : MonoBehaviour
{
    public static GameCanvasViewer ins { get; private set; }
    
    void Awake()
    {
        ins = this; 
    }

    void OnDestroy()
    {
        if(ins == this)
        {
            ins = null; 
        }
    }

    State mState;

    Vector3 mStartPos;
    Vector3 mEndPos;

    Action mOnFinish;

    bool mIsSkip;

    public void Skip()
    {
        mIsSkip = true;
    }

    internal void Play(Action onFinish)
    {
        // A second Play while one is running is ignored, keeping the first callback.
        if(mState == State.PLAY)
        {
            return;
        }

        mIsSkip = false;

        mOnFinish = onFinish;

        mState = State.PLAY;

        PGameCam.Ins.StopFollow();

        PUiSuperBlind.ins.BringIn(gameObject);

        UiSceneBlind.ins.In_BringIn(false, Play_BlindInAfter);
    }

    public void Stop()
    {
        if(mState == State.STOP)
        {
            return;
        }

        mState = State.STOP;
        StopAllCoroutines();
    }

    void Play_BlindInAfter()
    {
        UiTouchToSkip.ins.In_BringIn();

        UiGameOver.ins.In_DissMiss(); 

        PlayManager pm = PlayManager.GetInstance(PlayerType.Local);

        PipeRect rect = pm.pipeRoot.pipeRect;

        // Example: an orthographic size of 10 gives a target height of 15, so a pipe spanning y
        // from 0 to 30 is scaled by 0.5.
        float worldScreenCanvasHeight = PGameCam.Ins.originalOrthographic * 2f - 5f;
        float worldPipeH = Math.Abs(rect.topDomino.y - rect.bottomDomino.y);


        float scaleValue = worldScreenCanvasHeight / worldPipeH;


        pm.pipeRoot.SetScale(scaleValue);

        // 시작 위치
        mStartPos = Vector3.zero;
        mStartPos.y = (rect.topDomino.y + rect.bottomDomino.y) * 0.5f;
        mStartPos.x = rect.leftDomino.x;

        PGameCam.Ins.SetPosition(mStartPos); 

        // 끝나는 위치
        mEndPos = Vector3.zero;
        mEndPos.y = mStartPos.y;
        mEndPos.x = rect.rightDomino.x;
        
        UiSceneBlind.ins.DissMiss(Play_ScrollNow); 
    }

    void Play_ScrollNow()
    {
        PUiSuperBlind.ins.DissMiss(gameObject);

        StartCoroutine(Play_ScrollNowRoutine());
    }

    IEnumerator Play_ScrollNowRoutine()
    {
        float speed = 4f;

        while (true)
        {
            PGameCam.Ins.position = Vector3.MoveTowards(PGameCam.Ins.position, mEndPos, Time.deltaTime * speed);

            // MoveTowards lands exactly on mEndPos once the remaining distance is within one step,
            // so the equality ends the loop. At 4 units per second, a 20-unit scroll takes five
            // seconds.
            if (mIsSkip || PGameCam.Ins.position == mEndPos)
            {
                break;
            }
            yield return null;
        }

        if(mOnFinish != null)
        {
            mOnFinish();
        }

        Stop();
    }


}
