/*
 * Stores per-user settings in PlayerPrefs: the selected character, the selected chapter, the
 * selected stage for each chapter, tutorial progress, on/off flags, vibration and difficulty.
 * Every key joins a fixed constant with a user code, so each account keeps its own values on the
 * same device. Most methods read that code from LocalPlayer.ins, so that singleton must exist with
 * userCode set before they run. LoadDataFromDisk caches vibration, difficulty and tutorial step in
 * memory, and their getters return the cache. Character, chapter and stage are read from
 * PlayerPrefs on every call, and setters write straight through.
 */
using UnityEngine;

public class LocalDisk
{
    const string KEY_SELECTED_CHARACTER = "_selectedChar";
    const string KEY_TUTORIAL_STEP = "fekljhsdf2205";
    const string KEY_SELECTED_STAGE = "_selectedStage_";
    const string KEY_SELECTED_CAHPTER = "_selectedChapter_";
    const string KEY_VIBRATION = "_option_di2223";
    const string KEY_DIFFICULTY = "_option_dtr222";

    /// <summary>
    /// The key is the user code followed by the suffix. Returns 1 when nothing has been saved for
    /// this user.
    /// </summary>
    internal int GetSelectedCharacter(string _userCode)
    {
        return PlayerPrefs.GetInt(_userCode + KEY_SELECTED_CHARACTER, 1);
    }

    /// <summary>
    /// Each load builds its key from LocalPlayer.ins.userCode, so run this after the user code is
    /// set. Run it again after switching accounts, or the cached values still belong to the
    /// previous user.
    /// </summary>
    internal void LoadDataFromDisk()
    {
        LoadDataFromDisk_Vibration();
        LoadDataFromDisk_Difficulty();
        LoadDataFromDisk_TutorialStep(LocalPlayer.ins.userCode);
    }

    public int tutorialStep { get; private set; }

    void LoadDataFromDisk_TutorialStep(string _userCode)
    {
        tutorialStep = 0;
        string k = GetTutorialStepKey(_userCode);
        this.tutorialStep = PlayerPrefs.GetInt(k,0);
    }

    /// <summary>
    /// Unlike the selected-character key, the user code comes after the constant here.
    /// </summary>
    string GetTutorialStepKey(string _userCode)
    {
        return KEY_TUTORIAL_STEP + _userCode;
    }

    public int GetTutorialStep()
    {
        return tutorialStep;
    }

    public void SetTutorialStep(int _n, string _userCode)
    {
        tutorialStep = _n;
        PlayerPrefs.SetInt(GetTutorialStepKey(_userCode), tutorialStep);
    }

    internal void SetSelectedCharacter(string _userCode, int _id)
    {
        PlayerPrefs.SetInt(_userCode + KEY_SELECTED_CHARACTER, _id);
    }

    /// <summary>
    /// A flag counts as set when its stored string is anything other than Const.FLAG_OFF. A missing
    /// key defaults to FLAG_OFF and therefore reads as false.
    /// </summary>
    public bool HasFalg(string _flag)
    {
        if (PlayerPrefs.GetString(MakeFlagKey(_flag), Const.FLAG_OFF).Equals(Const.FLAG_OFF))
        {
            return false;
        }
        return true;
    }

    string MakeFlagKey(string _flag)
    {
        return LocalPlayer.ins.userCode + _flag;
    }

    public void SetFlag(string _flag)
    {
        PlayerPrefs.SetString(MakeFlagKey(_flag), Const.FLAG_ON);
    }
    /// <summary>
    /// The key ends with the chapter number written as text: user code "abc" and chapter 3 give
    /// "_selectedStage_abc3". An unsaved chapter returns -1. The first chapter is the exception: it
    /// is given GameSetting.FIRST_STAGE, and that value is written back.
    /// </summary>
    internal int GetSelectedStage(int _chapter)
    {
        int _stage = PlayerPrefs.GetInt(
            KEY_SELECTED_STAGE + LocalPlayer.ins.userCode + _chapter
            , -1);
        if (_chapter == GameSetting.FISRT_CHAPTER && _stage == -1)
        {
            _stage = GameSetting.FIRST_STAGE;
            LocalPlayer.ins.localDisk.SetSelectedStage(_chapter, _stage);
        }
        return _stage;
    }

    public void SetSelectedStage(int _chapter, int _stage)
    {
        PlayerPrefs.SetInt(
            KEY_SELECTED_STAGE + LocalPlayer.ins.userCode + _chapter
            , _stage);
    }

    public Difficulty difficulty = Difficulty.Easy;

    internal void SetDifficulty(Difficulty _difficulty)
    {
        difficulty = _difficulty;
        PlayerPrefs.SetInt(Get_Key_Difficulty(),
                           (int)this.difficulty);
        // The event is raised only when the GameEvent singleton exists, so this method can be
        // called before that singleton is created.
        if (GameEvent.ins != null)
        {
            GameEvent.ins.EventChangedDifficulty(difficulty);
        }
    }

    string Get_Key_Difficulty()
    {
        return KEY_DIFFICULTY + LocalPlayer.ins.userCode;
    }
    /// <summary>
    /// A missing key gives 1, which is cast straight to Difficulty.
    /// </summary>
    void LoadDataFromDisk_Difficulty()
    {
        int _d = PlayerPrefs.GetInt(Get_Key_Difficulty(), 1);
        difficulty = (Difficulty)_d;
    }

    string Get_Key_Vibration()
    {
        return KEY_VIBRATION + LocalPlayer.ins.userCode;
    }

    /// <summary>
    /// A missing key gives 1, so vibration starts on. Any stored value other than 1 means off.
    /// </summary>
    void LoadDataFromDisk_Vibration()
    {
        int _v = PlayerPrefs.GetInt(Get_Key_Vibration(), 1);
        m_isVibrationOn = _v == 1;
    }

    bool m_isVibrationOn;
    internal bool IsVibrationOn()
    {
        return m_isVibrationOn;
    }

    internal void SetVibration(bool _b)
    {
        if (_b)
        {
            PlayerPrefs.SetInt(Get_Key_Vibration(), 1);
        }
        else
        {
            PlayerPrefs.SetInt(Get_Key_Vibration(), 0);
        }
        m_isVibrationOn = _b;
    }

    /// <summary>
    /// A missing chapter (-1) is replaced by the first chapter, which is persisted so later reads
    /// find it.
    /// </summary>
    internal int GetSelectedChapter()
    {
        int _chapter = PlayerPrefs.GetInt(KEY_SELECTED_CAHPTER + LocalPlayer.ins.userCode, -1);
        if (_chapter == -1)
        {
            _chapter = GameSetting.FISRT_CHAPTER;
            SetSelectedChapter(_chapter);
        }
        return _chapter;
    }

    public void SetSelectedChapter(int _chapter)
    {
        PlayerPrefs.SetInt(KEY_SELECTED_CAHPTER + LocalPlayer.ins.userCode, _chapter);
    }
}
