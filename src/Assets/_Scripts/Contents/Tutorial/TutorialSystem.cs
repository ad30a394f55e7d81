/*
 * Answers tutorial questions for chapter 1 using fixed stage ranges and the saved tutorial step.
 * Stages 1 to 4 count as tutorial stages, and 1 to 5 as tutorial-locked stages. Each stage unlocks
 * once the step passes a threshold tied to its number.
 */
using UnityEngine;

public class TutorialSystem
{
    public static bool IsTutorialStage(int _chapter, int _stage)
    {
        if (_chapter != 1)
            return false;
        if (_stage < 1 || _stage > 4)
            return false;
        return true;
    }

    public static bool IsTutorialLockStage(int _chapter, int _stage)
    {
        if (_chapter != 1)
            return false;
        if (_stage < 1 || _stage > 5)
            return false;
        return true;
    }

    public static bool IsTutorialFinished()
    {
        // Finished only when the saved step equals GameSetting.TUTO_STEP_END exactly.
        return GameSetting.TUTO_STEP_END == LocalPlayer.ins.localDisk.GetTutorialStep();
    }

    public static bool IsOpenStage_ForTutorial(int _chapter, int _stage, int _tutoStep)
    {
        // Stage 1 of chapter 1 is always open, and stage n (2 to 5) opens once the step exceeds n
        // - 2. For example, stage 3 needs step 2 or more. Any other chapter or stage returns
        // false.
        if (_chapter == 1 && _stage == 1)
            return true;
        if (_chapter == 1 && _stage == 2 && _tutoStep > 0)
            return true;
        if (_chapter == 1 && _stage == 3 && _tutoStep > 1)
            return true;
        if (_chapter == 1 && _stage == 4 && _tutoStep > 2)
            return true;
        if (_chapter == 1 && _stage == 5 && _tutoStep > 3)
            return true;
        return false;
    }
}
