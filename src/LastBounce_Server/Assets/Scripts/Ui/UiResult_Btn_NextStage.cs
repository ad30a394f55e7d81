/*
 * Controls the next-stage button on the result panel and its lock overlay. UpdateDisplay shows the
 * button only after a cleared stage that has a following stage, and shows the lock when that stage
 * is not unlocked. UnLockAnimation plays the lock-opening clip after a purchase, with input
 * blocked by the super blind.
 */
using UnityEngine;
using System.Collections;

public class UiResult_Btn_NextStage : MonoBehaviour
{
    #region variable
    public GameObject m_lockObject;

    public PAnimRoot m_animRoot;
    #endregion

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    internal void UpdateDisplay()
    {
        int ch = LocalPlayer.ins.selectedChapter;
        int st = LocalPlayer.ins.selectedStage;

        // The button is hidden both when the stage was not cleared and when the played stage is
        // the last one.
        if(GameManager.Ins.isStageClear == false || GameUtil.HasNextStage(ch, st) == false)
        {
            gameObject.SetActive(false);
            return;
        }
        
        // The button is active from here on, and only the lock overlay still depends on the unlock
        // state.
        gameObject.SetActive(true);

        int filled_ch = ch;
        int filled_st = st;

        // Works on copies so the local player's selected chapter and stage stay unchanged.
        GameUtil.FillNextCahpterStage(ref filled_ch, ref filled_st);

        // The lock overlay is shown exactly when the following stage is still locked.
        if(LocalPlayer.ins.inven_chapter_stage.IsUnLock(filled_ch, filled_st) == true)
        {
            m_lockObject.SetActive(false);
        }
        else
        {
            m_lockObject.SetActive(true);
        }
    }

    public void UnLockAnimation()
    {
        StartCoroutine(UnLockAnimation_Routine());
    }
    
    private IEnumerator UnLockAnimation_Routine()
    {
        // Input is blocked through the super blind while the unlock animation plays.
        PUiSuperBlind.ins.BringIn(gameObject);

        // The animation root is initialised again before each play, so the clip starts from its
        // first frame.
        m_animRoot.Initlize();
        m_animRoot.Play("LockOpen");

        // The lock is hidden at the start of the clip, not at its end.
        m_lockObject.SetActive(false);
        
        // Waits in real time, so the blind is still lifted if time is paused.
        yield return new WaitForSecondsRealtime(m_animRoot.GetLength("LockOpen"));

        PUiSuperBlind.ins.DissMiss(gameObject);
    }
}
