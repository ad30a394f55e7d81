/*
 * Moves a pointer marker along the owner's domino chain. Initlize spawns the pointer and places
 * the box, Play starts a per-frame coroutine and Stop ends it. While playing, the box sits on the
 * crash point of the stick the owner played last. It turns from the previous pack's start rotation
 * toward the next pack's, keeping pace with that stick's progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DominoTargetBox : PFSM
{
    GameObject mPointHolder;
    PlayManager mPlayManager;

    /// <summary>
    /// Last object seen in Co_Play, used to notice when the player moves on to a new stick.
    /// </summary>
    DominoObject mLastTouch_dominoObject;

    internal void Initlize(int id, PlayManager manager, Vector3 pos, Quaternion q)
    {
        mPlayManager = manager;

        // Destroys any earlier pointer first, so repeated initialization keeps a single child.
        if (mPointHolder != null)
        {
            DestroyImmediate(mPointHolder);
        }

        mPointHolder = GameResources.InstantiateTargerPointer(id, transform);

        transform.position = pos;
        transform.rotation = q;
    }

    public void Play()
    {
        if (currentState == State.PLAY)
        {
            return;
        }


        ChangeState(State.PLAY, StopAllCoroutines);
        StartCoroutine(Co_Play());
    }

    public void Stop()
    {
        if(currentState == State.STOP)
        {
            return;
        }
        ChangeState(State.STOP, StopAllCoroutines);
    }

    IEnumerator Co_Play()
    {
        GamePlayerInfo playerInfo = GamePlayerInfo.GetPlayerInfo(mPlayManager.onwer);
        Transform tn = transform;

        Quaternion startRot = tn.rotation;
        Quaternion endRot = tn.rotation;

        while (true)
        {
            if (playerInfo.lastPlayObject != null)
            {
                DominoStick dominoStick = playerInfo.lastPlayObject as DominoStick;

                if (dominoStick != null)
                {
                    if (mLastTouch_dominoObject != playerInfo.lastPlayObject)
                    {
                        mLastTouch_dominoObject = playerInfo.lastPlayObject;

                        // A new stick begins rotating from where the previous one ended. If there
                        // is no next pack, endRot stays put, so startRot equals endRot and the box
                        // does not turn.
                        startRot = endRot;

                        if (dominoStick.DominoPack.NextPack_Stick != null)
                        {
                            endRot = dominoStick.DominoPack.NextPack_Stick.GetDominoPackStartRotation();
                        }
                    }

                    if (playerInfo.lastPlayObject.dominoType == DominoType.Stick)
                    {
                        tn.position = dominoStick.GetPointOfCrash();
                        tn.rotation = Quaternion.Lerp(startRot, endRot, dominoStick.remainNextObejct);
                    }
                }
            }

            yield return null;
        }
    }
}
