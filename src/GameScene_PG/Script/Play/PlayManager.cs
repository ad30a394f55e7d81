/*
 * Runs one player's domino run. It builds the runner and map, wires the local player's touch
 * judging, life UI, camera and heart timer, and turns each judgement into life, combo and
 * dash-energy changes. Instances are kept per PlayerType in a static table filled by MakeInstance.
 * Initlize must run before In_Play, which hits the first pack. Dashes come from OnDashCall
 * spending dash power or from a finished toy crash. Both go through DashNow, which holds dashLock
 * until the runner reports the dash finished. GameEnd_00 ends the run once.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayManager : MonoBehaviour {

    /// <summary>
    /// One manager per player type. MakeInstance overwrites the entry and OnDestroy removes the
    /// entry for this manager's onwer, so GetInstance returns null for a type with no entry.
    /// </summary>
    static Dictionary<PlayerType, PlayManager> mPlayManager = new Dictionary<PlayerType, PlayManager>();

    public static PlayManager GetInstance(PlayerType onwer) {
        if (mPlayManager.ContainsKey(onwer))
            return mPlayManager[onwer];
        return null;
    }

    public PlayerType onwer;

    public Runner runner { get; private set; }
    public DominoPipeRoot pipeRoot { get; private set; }

    /// <summary>
    /// Both events start with an empty handler, so raising them with no subscribers just does
    /// nothing.
    /// </summary>
    public event Action<PlayManager> onGameEnd = (_pm) => { };
    public event Action onDashStart = () => { };

    /// <summary>
    /// Per-character life bonuses read from Chart_Character in Initlize_CharacterAbility. Perfect
    /// and good values are added to a judged life change, and bad and miss values are subtracted.
    /// </summary>
    private int mJudgeBonus_perfect_hp;
    private int mJudgeBonus_good_hp;
    private int mJudgeBonus_bad_hp;
    private int mJudgeBonus_miss_hp;
    private int mDashBonus_hp;
    private int mDashBonus_dashGauge;

    public HeartTimer heartTimer;


    public GamePlayerInfo playerInfo { get; set; }
    public bool isPlayerGameOver { get; private set; }
    Runner_LandInteraction mLandInteraction;

    public DominoTargetBox targetBox;
    public GameLock dashLock = new GameLock();
    public GameLock dashGaugeLock = new GameLock();
    public GameLock lockLife = new GameLock();
    /// <summary>
    /// Counts hits on packs that hold a domino object; the heart timer starts on the second such
    /// hit.
    /// </summary>
    int m_packHitCount = 0;
    /// <summary>
    /// Set while a toy has paused the heart timer; the next null pack, pack without an object, or
    /// stick pack resumes it.
    /// </summary>
    bool m_isHeartTimerStoppedByToy = false;

    /// <summary>
    /// Makes the pause of rotation, judging and dashing happen once per toy; OnFinishCrashToy
    /// clears it.
    /// </summary>
    bool m_isToyStart = false;
    public Action<HitJudgeType, DominoStick> onJudged;

    void OnDestroy() {
        if (mPlayManager.ContainsKey(onwer)) {
            mPlayManager.Remove(onwer);
        }
    }
    /// <summary>
    /// Checks run in order: game over, no dash count (with a message), dash lock, runner already
    /// dashing, no last played object, then a Toy or Empty last object (with a message). Dash power
    /// is spent only after every check passes.
    /// </summary>
    public void OnDashCall() {
        if (isPlayerGameOver) return;
        if (this.playerInfo.dashCount <= 0) {
            UiSystemMessage.Ins.ShowMessage(Msg.Dash_NotEnoughEnergy);
            return;
        }

        if (dashLock.isLock) return;

        if (runner.IsDash) return;
        
        if (playerInfo.lastPlayObject == null) {
            return;
        }

        if (playerInfo.lastPlayObject.dominoType == DominoType.Toy) {
            UiSystemMessage.Ins.ShowMessage(Msg.Dash_CannotOnToy);
            return;
        }

        if (playerInfo.lastPlayObject.dominoType == DominoType.Empty) {
            UiSystemMessage.Ins.ShowMessage(Msg.Dash_CannotOnToy);
            return;
        }

        // The count is read before UseDashPower so the dash length matches the power held at the
        // press. For example, 3 gives 20 blocks.
        int useDashCount = this.playerInfo.dashCount;
        this.playerInfo.UseDashPower();

        DashGaugeRecoverBySkill();

        DashNow(this.playerInfo.lastPlayObject.DominoPack, DashCountToHitBlockCount(useDashCount));
    }

    /// <summary>
    /// Applies the change and refreshes the life UI only for the local player, then ends the game
    /// if life has reached zero.
    /// </summary>
    public void ChangeLife(float _v) {
        this.playerInfo.ChangeLife(_v);
        if (this.onwer == PlayerType.Local)
            UiLife.Ins.ChangedLife();

        Check_GameOverByHp();
    }

    /// <summary>
    /// Maps spent dash count to blocks broken: 3 gives 20, 2 gives 10, and any other value,
    /// including 1, gives 5.
    /// </summary>
    int DashCountToHitBlockCount(int _n) {
        if (_n == 3)
            return 20;
        else if (_n == 2)
            return 10;
        else
            return 5;
    }

    void DashGaugeRecoverBySkill() {
        if (mDashBonus_dashGauge > 0)
            this.playerInfo.dashEnergy += mDashBonus_dashGauge;
    }

    internal void Check_GameOverByHp() {
        if (this.playerInfo.IsLifeZero()) {
            GameEnd_00(true);
        }
    }

    /// <summary>
    /// Creates a fresh GameObject with a PlayManager and registers it under onwer. Any earlier
    /// entry for that type is overwritten without its object being destroyed.
    /// </summary>
    public static void MakeInstance(PlayerType onwer) {
        var go = new GameObject("PlayManager_" + onwer);
        var inst = go.AddComponent<PlayManager>();
        inst.onwer = onwer;
        if (!mPlayManager.ContainsKey(onwer)) {
            mPlayManager.Add(onwer, null);
        }
        mPlayManager[onwer] = inst;
    }

    public eModeList gameMode { get; private set; }
    public int chapter { get; private set; }
    public int stage { get; private set; }

    /// <summary>
    /// Resets per-run state and builds the runner and map. It places the runner at the bottom of
    /// the first stick with the first pack's rotation and resets life, dash and judge data. For the
    /// local player, it also hooks touch judging, the life UI, camera, guide line and new-pack
    /// event. playerInfo is set before Initlize_Runner because the runner is handed it there.
    /// </summary>
    public void Initlize(GamePlayerInfo _playerInfo, Difficulty _difficulty, eModeList _mode, int _chapter, int _stage) {
        m_packHitCount = 0;
        m_isToyStart = false;
        this.playerInfo = _playerInfo;
        this.isPlayerGameOver = false;

        gameMode = _mode;
        chapter = _chapter;
        stage = _stage;
        difficulty = _difficulty;

        Initlize_Runner();
        Initlize_DominoRoot();

        if (onwer == PlayerType.Local) {
            DominoPlayJudge.Ins.In_Initlize();
        }

        // The first pack's land is hidden and the pack is flagged as first. Its domino object
        // becomes the last played object, both on the player info and in DominoObject's static, so
        // a dash has a pack to start from.
        var firstDominoPack = pipeRoot.firstDominoPack;
        firstDominoPack.HideLand();
        firstDominoPack.isFirstPack = true;
        var firstDominoStick = pipeRoot.FirstDominoStick();
        this.playerInfo.lastPlayObject = firstDominoPack.dominoObject;
        DominoObject.LastPlayObject = firstDominoPack.dominoObject;
        runner.SetPosition(firstDominoStick.GetHitBottom());
        runner.SetRotation(firstDominoStick.DominoPack.GetPackRotation());

        ResetGamePlayerInfo(this.playerInfo, _difficulty);

        if (onwer == PlayerType.Local) {
            PGameCam.Ins.SetPosition(pipeRoot.GetFirstDominoPackInFirstPipe().GetViewPosition());
            UiLife.Ins.Initlize(this.playerInfo);
            UiLife.Ins.In_BringIn();
            DominoPlayJudge.Ins.onUserTouch = OnUserTouch;
            DominoPlayJudge.Ins.In_TouchAble();
            DominoGuideLine.Ins.In_Play(pipeRoot.GetFirstDominoPackInFirstPipe().dominoObject);
            GamePlayEvent.GetInstance(onwer).onNewHitDominoPack += OnNewHitDominoPack;

            GenerateDeco();
        }
        Initlize_RotationManager();

        Initlize_HeartTimer();

        DashIndicator.StartIndicator(firstDominoPack);
        Initlize_CharacterAbility();

    }

    void ResetBonusValue() {
        mJudgeBonus_perfect_hp = 0;
        mJudgeBonus_good_hp = 0;
        mJudgeBonus_bad_hp = 0;
        mJudgeBonus_miss_hp = 0;
        mDashBonus_hp = 0;
        mDashBonus_dashGauge = 0;
    }

    /// <summary>
    /// Bonuses are zeroed first, then read from the played character's chart row for perfect, good,
    /// bad and miss, plus the dash life bonus.
    /// </summary>
    void Initlize_CharacterAbility() {
        ResetBonusValue();
        var dic = Chart_Character.dicData[playerInfo.playCharacterId].dicJudgeBonusHp;
        mJudgeBonus_perfect_hp = dic[HitJudgeType.Perfect];
        mJudgeBonus_good_hp = dic[HitJudgeType.Good];
        mJudgeBonus_bad_hp = dic[HitJudgeType.Bad];
        mJudgeBonus_miss_hp = dic[HitJudgeType.Miss];


        Initlize_Character_DashBonusHP();
    }
    void Initlize_Character_DashBonusHP() {
        mDashBonus_hp = Chart_Character.dicData[playerInfo.playCharacterId].dash_bonus_hp;
    }

    /// <summary>
    /// Only the local player gets a heart timer. This matches OnNewHitDominoPack, which only the
    /// local player subscribes and which is what plays, pauses and resumes the timer.
    /// </summary>
    void Initlize_HeartTimer() {
        if (onwer == PlayerType.Local) {
            heartTimer = HeartTimer.Attach(this.transform);
            heartTimer.Initlize(this);

        }
    }
    void GenerateDeco() {
        foreach (Deco d in FineAllDeco()) {
            d.GenerateResources();
        }
    }

    /// <summary>
    /// Collects Deco components under this manager, including those in the map instantiated as its
    /// child. Inactive ones are skipped, as GetComponentsInChildren does by default.
    /// </summary>
    List<Deco> FineAllDeco() {
        return new List<Deco>(this.transform.GetComponentsInChildren<Deco>());
    }

    void Initlize_RotationManager() {
        mLandInteraction = Runner_LandInteraction.Get(this.gameObject);
        var info = GamePlayerInfo.GetPlayerInfo(this.onwer);
        mLandInteraction.In_Play(info);
    }

    /// <summary>
    /// The heart timer step runs before the null check, so a pack without an object can still
    /// resume a timer a toy paused. For example, hits on two stick packs start the timer, and a
    /// following toy pack pauses it and begins the toy crash.
    /// </summary>
    void OnNewHitDominoPack(DominoPack pack) {

        HeartTimer_Process_ByDominoPack(pack);

        if (pack.dominoObject == null) {
            return;
        }

        m_packHitCount++;
        if (m_packHitCount == 2) {
            heartTimer.In_Play();
        }

        if (pack.dominoObject.dominoType == DominoType.Toy) {
            OnToyStart(pack);
        }
    }

    /// <summary>
    /// There are two states. While paused by a toy, a null pack, a pack without an object, or a
    /// stick pack resumes the timer, and another toy leaves it paused. Otherwise only a toy pack
    /// pauses it.
    /// </summary>
    void HeartTimer_Process_ByDominoPack(DominoPack pack) {
        if (m_isHeartTimerStoppedByToy) {
            if (pack == null
                || pack.dominoObject == null
                || pack.dominoObject.dominoType == DominoType.Stick) {

                m_isHeartTimerStoppedByToy = false;
                heartTimer.Resume();
            }
        } else {
            if (pack == null) {
                return;
            }

            if (pack.dominoObject == null) {
                return;
            }

            if (pack.dominoObject.dominoType == DominoType.Toy) {
                m_isHeartTimerStoppedByToy = true;
                heartTimer.Pause();
            }

            return;
        }


    }

    /// <summary>
    /// For a dash-able toy, rotation, judging and dashing are paused once, guarded by m_isToyStart,
    /// while the crash touch system is armed on each call. A toy that is not dash-able is ignored
    /// here.
    /// </summary>
    void OnToyStart(DominoPack pack) {

        if (isPlayerGameOver) return;

        if (pack.dominoToy_unsafe.isDashAble) {
            if (m_isToyStart == false) {
                m_isToyStart = true;
                DominoRotationManager.Ins.Pause(this);
                DominoPlayJudge.Ins.Pause();
                dashLock.Lock();
            }
            Dmonino_ToyCrash_TouchSystem.Ins.In_ReadyToCrash(pack.dominoObject
                , OnCrashToy
                , OnFinishCrashToy
                );
        }
    }

    public Difficulty difficulty { get; private set; }

    /// <summary>
    /// The base change comes from Chart_Judge for the four judge types and is 0 for any other, such
    /// as Dash. Character bonuses then add for perfect and good and subtract for bad and miss. For
    /// example, if the chart gives -5 for a miss and the miss bonus is 2, life changes by -7.
    /// </summary>
    void ChangeLifeByHitJudgeType(HitJudgeType type) {
        int changeLifeValue = 0;
        if (
            type == HitJudgeType.Perfect
            || type == HitJudgeType.Good
            || type == HitJudgeType.Bad
            || type == HitJudgeType.Miss
        ) {
            changeLifeValue = Chart_Judge.JudgeToHeart(type, difficulty);
        }

        switch (type) {
            case HitJudgeType.Perfect:
                changeLifeValue += mJudgeBonus_perfect_hp;
                break;
            case HitJudgeType.Miss:
                changeLifeValue -= mJudgeBonus_miss_hp;
                break;
            case HitJudgeType.Good:
                changeLifeValue += mJudgeBonus_good_hp;
                break;
            case HitJudgeType.Bad:
                changeLifeValue -= mJudgeBonus_bad_hp;
                break;
        }

        ChangeLife(changeLifeValue);
    }

    void Event_OnGameEnd() {
        onGameEnd(this);
    }

    void Event_OnJudged(HitJudgeType type, DominoStick judgeStick) {
        if (onJudged != null) {
            onJudged(type, judgeStick);
        }
    }

    void OnCrashToy() {
    }

    /// <summary>
    /// Undoes the pauses and lock taken in OnToyStart. A power of zero or more then dashes from the
    /// last played pack; a negative power ends the toy without a dash.
    /// </summary>
    void OnFinishCrashToy(DominoPack pack, float power) {
        m_isToyStart = false;
        DominoPlayJudge.Ins.Resume();
        DominoRotationManager.Ins.Resume(this);
        dashLock.UnLock();

        if (power >= 0) {
            DashNow(playerInfo.lastPlayObject.DominoPack, CrashPowerToBreakDownCount(power));
        }
    }

    /// <summary>
    /// Returns while a dash holds the lock, so a second request during a dash is dropped. The lock
    /// is released only in OnDashFinish, which also resumes the judging paused here.
    /// </summary>
    void DashNow(DominoPack _pack, int _count) {
        if (dashLock.isLock) return;
        dashLock.Lock();

        playerInfo.PlusDashUsedCount(1);

        ChangeLife(mDashBonus_hp);

        onDashStart();

        DominoPlayJudge.Ins.Pause();

        runner.In_Dash(_pack, _count, OnBrakeStickByDash, OnDashFinish);
    }
    /// <summary>
    /// Each stick the dash breaks is judged perfect without dash energy. Dashes therefore raise
    /// combo, the perfect tally and life, but do not refill the gauge.
    /// </summary>
    void OnBrakeStickByDash(DominoStick obj, int count) {
        OnUserTouch(HitJudgeType.Perfect, obj, false);
    }

    void OnDashFinish(DominoPack pack) {
        DominoPlayJudge.Ins.Resume();
        dashLock.UnLock();
    }
    public bool isTimeOver { get; private set; }
    /// <summary>
    /// Runs once, because isPlayerGameOver makes later calls return. Subscribers hear onGameEnd
    /// before the runner hides and rotation stops. Only the local player stops judging and tells
    /// GameManager.
    /// </summary>
    public void GameEnd_00(bool _timeOver = false) {
        if (isPlayerGameOver) return;
        this.isTimeOver = _timeOver;

        this.isPlayerGameOver = true;

        Event_OnGameEnd();
        runner.In_Hide();
        DominoRotationManager.Ins.In_Stop();
        if (onwer == PlayerType.Local) {
            DominoPlayJudge.Ins.In_Stop();
            GameManager.Ins.In_GameEnd(_timeOver);
        }
    }

    /// <summary>
    /// Walks the pack chain from the first pack through NextPack until null, deactivating every toy
    /// on the way.
    /// </summary>
    internal void InActiveAllToy() {
        var pack = pipeRoot.firstDominoPack;
        while (pack != null) {
            if (pack.dominoObject.dominoType == DominoType.Toy) {
                pack.dominoToy_unsafe.InActive();
            }
            pack = pack.NextPack;
        }
    }

    /// <summary>
    /// Weaker crash power breaks more blocks: below 0.15 gives 8, below 0.25 gives 5, below 0.35
    /// gives 3, and anything else gives 2. For example, 0.2 fails the first test and returns 5.
    /// </summary>
    int CrashPowerToBreakDownCount(float power) {
        if (power < 0.15f)
            return 8;
        else if (power < 0.25f)
            return 5;
        else if (power < 0.35f)
            return 3;
        else
            return 2;
    }

    void CountJudege(HitJudgeType type) {
        switch (type) {
            case HitJudgeType.Perfect:
                this.playerInfo.judgeData.perfect += 1;
                break;
            case HitJudgeType.Miss:
                this.playerInfo.judgeData.miss += 1;
                break;
            case HitJudgeType.Good:
                this.playerInfo.judgeData.good += 1;
                break;
            case HitJudgeType.Bad:
                this.playerInfo.judgeData.bad += 1;
                break;
        }
    }

    /// <summary>
    /// Entry point DominoPlayJudge calls for real touches, which earn dash energy.
    /// </summary>
    void OnUserTouch(HitJudgeType type, DominoStick judgeStick) {
        OnUserTouch(type, judgeStick, true);
    }

    /// <summary>
    /// A stick is judged once: isJudged is set before any effect, so a repeated touch or a dash
    /// over an already judged stick does nothing. Perfect, good and bad knock the stick away and
    /// flash the runner; a miss flashes the camera. Life is left alone while lockLife is held.
    /// Perfect, good and Dash extend the combo; anything else resets it to 0, which hides the combo
    /// UI.
    /// </summary>
    void OnUserTouch(HitJudgeType type, DominoStick judgeStick, bool plusDashEnergy) {
        if (judgeStick == null) return;
        if (judgeStick.isJudged) return;
        judgeStick.isJudged = true;
        if (type == HitJudgeType.Miss)
            DamagedCameraEffect.ins.Flash();


        
        GameEffect.Ins.PlayEffectJudge(type, judgeStick.GetCenter());

        DominoRotationManager.Ins.SpeedEffect(type);

        CountJudege(type);
        if (type == HitJudgeType.Perfect
                || type == HitJudgeType.Good
                || type == HitJudgeType.Bad
            ) {
            judgeStick.BlowAwayTouch();
            runner.bodyColor.Flash(0.1f);
        }

        if (lockLife.isLock == false) {
            ChangeLifeByHitJudgeType(type);
        }

        if (IsComboAbleType(type)) {
            playerInfo.judgeData.combo++;
        } else {
            playerInfo.judgeData.combo = 0;
        }

        if (plusDashEnergy)
            PlusPetEnergy(type);

        DominoCameraZoom.Ins.ChangedCombo(playerInfo.judgeData.combo);
        if (playerInfo.judgeData.combo > 0) {
            UiCombo.Ins.ShowCombo(playerInfo.judgeData.combo);
        } else {
            UiCombo.Ins.Hide();
        }

        Event_OnJudged(type, judgeStick);
    }

    /// <summary>
    /// Starts the run by hitting the first pack by hand; Initlize must have built pipeRoot first.
    /// </summary>
    internal void In_Play() {
        pipeRoot.firstDominoPack.HitManual();
    }

    internal void In_Stop() {
        if (heartTimer != null)
            heartTimer.In_Stop();
    }

    /// <summary>
    /// Perfect adds 15 dash energy, good adds 10, and other types add nothing.
    /// </summary>
    void PlusPetEnergy(HitJudgeType type) {
        int v = 0;
        switch (type) {
            case HitJudgeType.Perfect: v = 15; break;
            case HitJudgeType.Good: v = 10; break;
            default: return;
        }
        playerInfo.dashEnergy += v;
    }

    bool IsComboAbleType(HitJudgeType type) {
        if (type == HitJudgeType.Perfect || type == HitJudgeType.Good || type == HitJudgeType.Dash)
            return true;

        return false;
    }

    /// <summary>
    /// Ties the info to this manager and resets life to the maximum for the difficulty, plus dash
    /// use, energy, dash count and judge tallies.
    /// </summary>
    private void ResetGamePlayerInfo(GamePlayerInfo _info, Difficulty _difficulty) {
        _info.playerManager = this;
        _info.SetLife(GameSetting.LIFE_ENERGY_MAX, _difficulty);
        _info.SetDashUsedCount(0);
        _info.dashEnergy = 0;
        _info.dashCount = 0;
        _info.judgeData.ResetData();
    }

    /// <summary>
    /// Loads the runner prefab as a child, gives it playerInfo and the character id, then hides it.
    /// </summary>
    public void Initlize_Runner() {
        GameObject go = PUtil.InstanceGameObject(
                        "Runner/Runner_Base"
                        , this.transform
                        );

        runner = go.GetComponent<Runner>();
        runner.playerInfo = playerInfo;
        runner.In_Initlize(this.onwer, playerInfo.playCharacterId);

        runner.In_Hide();

    }

    /// <summary>
    /// The map prefab path comes from mode, chapter and stage. For example, Stage mode, chapter 2,
    /// stage 5 loads Map/map_2_5, and any mode other than Stage or User leaves the path null. The
    /// test-map path is built from UtilNet.clientIP instead.
    /// </summary>
    public void Initlize_DominoRoot() {

        string mapResourcePath = null;

        if (GameManager.isTestMap) {
            mapResourcePath = "Map/" + UtilNet.clientIP;
        } else {
            switch (this.gameMode) {
                case eModeList.Stage:
                    mapResourcePath = string.Format("Map/map_{0}_{1}", chapter, stage);
                    break;
                case eModeList.User:
                    mapResourcePath = string.Format("Map/user_{0}_{1}", chapter, stage);
                    break;
            }
        }

        GameObject root = GameObject.Instantiate(
            Resources.Load<GameObject>(mapResourcePath), transform);

        pipeRoot = root.GetComponent<DominoPipeRoot>();
        // Resources and rotations are refreshed on the pipe root before it is initialised for this
        // owner.
        GameUtil.RefreshResources(pipeRoot);
        GameUtil.RefreshRotation(pipeRoot);
        pipeRoot.Initlize(onwer);
    }
}
