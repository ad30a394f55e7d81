/*
 * Shows the post-game result panel with judge counts, score factors, gold, difficulty and the
 * action buttons. In_BringIn activates it only from the NULL or DISS_MISS states and starts
 * Co_BringIn. Co_BringIn blocks input with the super blind while the intro plays, then starts the
 * challenge-reward and coin animations. UpdateDisplay fills every label from the local player's
 * data and game mode. The back key only works after Start_BringInMeneu has finished and set
 * m_isGained. The buttons mostly forward to GameManager or MainScene, and BtnNext may route
 * through BuyManager when the next stage is locked.
 */
using UnityEngine;
using System.Collections;


public sealed class UiResult : MonoBehaviour
{
	public static UiResult Ins { get; private set; }
    #region ----- variable -----
    private FSM mFsm = new FSM();

    public UIPanel mPanel;
    public Transform mBody;

    [Header("-도전과제")]
	public PAnimRoot m_animChallenge;
	public UILabel m_lbStageChallenge_reward;
    public UIGrid m_grid_btn;
    public UiResult_Btn_NextStage m_uiResult_btn_nextStage;

    public UILabel m_lbStage;
	public UILabel lbGetCoin_btn;

    // 획득버튼을 클릭하고, 광고를 보고 왔는가?
    private bool m_isGained = false;

	[Header("-계산방식")]
	public UILabel lbPerfect_cal;
	public UILabel lbGood_cal;
	public UILabel lbBad_cal;
	public UILabel lbMiss_cal;
	public UILabel lbMaxcombo_cal;
	public UILabel lbCoinPoint_cal;
    public UILabel lbDashScore_cal;

	[Header("-카운트")]
	public UILabel lbPerfect_count;
	public UILabel lbGood_count;
	public UILabel lbBad_count;
	public UILabel lbMiss_count;
	public UILabel lbMaxcombo_count;
	public UILabel lbGold_count;
	public UILabel lbDash_count;

    public UILabel lbDifficulty;
    public UILabel lbTotalScore;
    public UAnimRoot uanim;

	[Header("-번역")]
	public UILabel m_lng_btn_gain;
	public UILabel m_lng_btn_gainWithAds;
	#endregion

	#region ----- method protected -----
	public void Awake()
	{
		Ins = this;

		// The body is forced active while the root object is deactivated below, so showing the
		// root later also shows the body.
		mBody.gameObject.SetActive( true );

        uanim.Initlize();
		gameObject.SetActive( false );
	}

	private void OnDestroy()
	{
		if(Ins == this) {
			Ins = null;
		}
	}

	private void Update_StageChallenge_Reward()
	{
		// Shows the gold earned from the stage challenge, formatted into the localized reward
		// message.
		m_lbStageChallenge_reward.text = string.Format( Msg.STAGE_CHALLENGE_RESULT_REWARD, GamePlayerInfo.localPlayer.gold_stageChallenge );

	}
	#endregion

	#region ----- method public -----
	public void In_BringIn()
	{
        State eState = mFsm.currentState;
        // Bringing in is allowed only from the initial state or after a dismissal, so a second
        // call during BRING_IN is ignored.
        if(eState == State.NULL || eState == State.DISS_MISS)
        {
            gameObject.SetActive(true);

            mFsm.ChangeState(State.BRING_IN, StopAllCoroutines);
            // The challenge animation is reset to its "Initlize" clip on every opening. Its
            // "BringIn" clip then plays only if challenge gold was earned.
            m_animChallenge.Initlize();
            m_animChallenge.Play("Initlize");

            StartCoroutine(Co_BringIn());
        }
    }
    
    public void UpdateDisplay()
	{
        Update_Lng();
        UpdateStage();
        UpdateScore();
        UpdateDifficulty();
        UpdateGetCoin_First();
		Update_StageChallenge_Reward();
        Update_Btn_NextStage();

        // Runs last so the grid lays out its buttons after Update_Btn_NextStage may have shown or
        // hidden the next-stage button.
        m_grid_btn.Reposition();
    }
    
    private void Update_Btn_NextStage()
    {
        if(GameManager.gameMode == eModeList.Stage)
        {
            m_uiResult_btn_nextStage.UpdateDisplay();
        }
        else
        {
            // 스테이지가 아닌경우는 버튼을 비활성화 시킨다.
            m_uiResult_btn_nextStage.Hide();
        }
    }

    private void UpdateStage()
	{
		m_lbStage.text = GameDesc.Stage_CurrentStage( GameManager.gameMode );

	}

    private void UpdateDifficulty()
    {
        lbDifficulty.text = GameDesc.Get_Desc_Difficulty(GameManager.gameMode);
    }

    private void UpdateGetCoin_First()
	{
		// Shows the gold earned without challenge gold, formatted into the double-gold button
		// text.
		lbGetCoin_btn.text = string.Format(Msg.ITEM_GET_GOLD_X2, GamePlayerInfo.localPlayer.GetGold_NoChallenge());
	}

    private void Start_Anim_LastCoin_Plus_StageChallenge_Reward()
	{
		// Animates the button text from the gold without challenge gold to gold_total. Example:
		// 120 without challenge and 150 total makes the label count from 120 to 150.
		lbGetCoin_btn.GetComponent<UiEffect_Coin_Change>().Play(Msg.ITEM_GET_GOLD_X2,
			GamePlayerInfo.localPlayer.GetGold_NoChallenge(),
			GamePlayerInfo.localPlayer.gold_total);
	}

	public void OnBackKey()
	{
		// The back key is ignored until the menu animation in Co_BringInMenu has finished and set
		// m_isGained.
		if(m_isGained)
			BtnHome();
	}
    #endregion

    #region ----- corutine -----
    private IEnumerator Co_BringIn()
	{
        // Reset on every opening, so the back key stays disabled until the gain menu has been
        // shown again.
        m_isGained = false;

		// Super Blind ON
		PUiSuperBlind.ins.BringIn( gameObject );
		// Registers OnBackKey at this panel's depth. Nothing in this class removes it again.
		PBackKey.Ins.AddOnClose( mPanel.depth, OnBackKey );


		// 애니메이션 시작			
		uanim.Play("BringIn");
		// Waits in scaled time, unlike Co_BringInMenu, which waits in real time.
		yield return new WaitForSeconds(uanim.GetLength("BringIn"));
		
		Start_Anim_StageChallenge_Reward();
		// Both reward animations start only after the intro has finished, and then the super blind
		// is lifted.
		Start_Anim_LastCoin_Plus_StageChallenge_Reward();

		// Super Blind Off
		PUiSuperBlind.ins.DissMiss( gameObject );
    }

	private void Start_Anim_StageChallenge_Reward()
	{
		// The challenge badge animates only when some challenge gold was earned. With zero gold it
		// stays on the "Initlize" pose set in In_BringIn.
		if(GamePlayerInfo.localPlayer.gold_stageChallenge > 0)
			m_animChallenge.Play("BringIn");
	}

	private void UpdateScore()
	{
		var player = GamePlayerInfo.GetPlayerInfo(PlayerType.Local);
		var jd = player.judgeData;

		// 기초데이타
		lbPerfect_count.text = jd.perfect.ToString();
		lbGood_count.text = jd.good.ToString();
		lbBad_count.text = jd.bad.ToString();
		lbMiss_count.text = jd.miss.ToString();
		// Looks the character up by playCharacterId in Chart_Character.dicData, so that id must
		// exist in the chart.
		var maxComboBonusScore = Chart_Character.dicData[player.playCharacterId].maxcombo_bonus;

		// A positive max-combo bonus is shown next to the base combo through N_PLUS_N_RESULT.
		// Otherwise only the combo is shown, with a fixed colour prefix.
		if(maxComboBonusScore > 0)
		{
			// 원래 콤보와 추가 콤보를 보여준다.
			lbMaxcombo_count.text = string.Format(MsgFixed.N_PLUS_N_RESULT, jd.maxCombo, maxComboBonusScore);
		}
		else
		{
			// 원래 콤보만 보여준다.
			lbMaxcombo_count.text = "[A6FCFEFF]" + jd.maxCombo;
		}
		

		// 부가 점수
		lbGold_count.text = player.gold_total.ToString();
		// The dash count comes from the player, while the dash factor below comes from the
		// character chart.
		lbDash_count.text = player.GetDashUsedCount().ToString();

		// 계산방식
		lbPerfect_cal.text = string.Format(MsgFixed.MULTI_X, Const.SCORE_PERFECT_FACTOR);
		// Each line shows one constant multiplier through MULTI_X. Only the dash factor depends on
		// the character played.
		lbGood_cal.text = string.Format(MsgFixed.MULTI_X, Const.SCORE_GOOD_FACTOR);
		lbBad_cal.text = string.Format(MsgFixed.MULTI_X, Const.SCORE_BAD_FACTOR);
		lbMiss_cal.text = string.Format(MsgFixed.MULTI_X, Const.SCORE_MISS_FACTOR);
		lbCoinPoint_cal.text = string.Format(MsgFixed.MULTI_X, Const.SCORE_COIN_FACTOR);
		lbMaxcombo_cal.text = string.Format(MsgFixed.MULTI_X, Const.SCORE_MAXCOMBO_FACTOR);
        var dashScore = Chart_Character.dicData[player.playCharacterId].dash_bonus_score;
        lbDashScore_cal.text = string.Format(MsgFixed.MULTI_X, dashScore);

        // The total is read from the player as already computed; this panel only displays it.
        lbTotalScore.text = player.totalScore.ToString();
    }


    #endregion


    #region ----- button -----
    public void BtnHome()
	{
        // 집으로 가기 전에 해당 모드로 세팅함 
        switch(GameManager.gameMode)
        {
            // Only the Stage and User modes set the screen that the main menu opens on. For other
            // modes the main scene keeps whatever start state it had.
            case eModeList.Stage: MainScene.Set_Menu_StartWith(State.MainScene_Mode_Stage); break;
            case eModeList.User: MainScene.Set_Menu_StartWith(State.MainScene_Mode_User); break;
        }


		GameManager.Ins.In_GoHome();
	}

	public void BtnRetry()
	{
		GameManager.Ins.In_Retry();
	}

	public void BtnShop()
	{
        MainScene.Set_Menu_StartWith(State.MainScene_Shop);
		GameManager.Ins.In_GoHome();
	}


	public void BtnNext()
	{
        // 스테이지가 클리어 한 경우에만 활성화 되므로 예외처리는 생략
        int chapter = LocalPlayer.ins.selectedChapter;
        // Reads the stage that was just played from the local player.
        int stage = LocalPlayer.ins.selectedStage;
        
        // Does nothing on the last stage. UiResult_Btn_NextStage hides the button in that case
        // anyway.
        if(GameUtil.HasNextStage(chapter, stage) == false)
        {
            return;
        }

        // Copies are passed by ref so the current selection stays unchanged while the copies
        // receive the next chapter and stage.
        int filled_chapter = chapter;
        int filled_stage = stage;

        // The copies now hold the following stage, which may be in the next chapter.
        GameUtil.FillNextCahpterStage(ref filled_chapter, ref filled_stage);

        // A locked next stage goes through the purchase flow instead of starting; the result
        // arrives in BtnNext_BuyStage_Result.
        if(LocalPlayer.ins.inven_chapter_stage.IsUnLock(filled_chapter, filled_stage) == false)
        {
            // 잠겨있으니 아직 안 엶, 사용자의 결정이 필요하다.
            BuyManager.ins.BuyStage(filled_chapter, filled_stage, BtnNext_BuyStage_Result);
            return;
        }

        // Starts the unlocked next stage directly.
        GameManager.Ins.In_NextStage(filled_chapter, filled_stage);
    }

    private void BtnNext_BuyStage_Result(PResult _result)
    {
        // 잠겨 있었지만 구매에 성공해서 해금되었으니 다음스테이지로 넘어감(Show.됬을 때 잠금해제 되어있으니까 이 스테이지로 넘어감)
        if(_result.isSuccess == true)
        {
            // A successful purchase only plays the unlock animation on the button. The player
            // presses Next again to start the stage, and a failed purchase changes nothing.
            m_uiResult_btn_nextStage.UnLockAnimation();
        }
    }

    public void BtnGainWithAds()
	{
		// Both gain buttons only forward to GameManager. The gold itself is credited there.
		GameManager.Ins._UiResult_GainCoinWithAds();
	}

	public void BtnGainCoin()
	{
		GameManager.Ins._UiResult_GainCoin();
	}

	public void Start_BringInMeneu()
	{
		// Used after the gain step to reveal the home, retry and shop menu.
		StartCoroutine(Co_BringInMenu());
	}

    private IEnumerator Co_BringInMenu()
	{
		// Input is blocked while the menu animation plays, and the wait uses real time, so a
		// timeScale of 0 does not stall it.
		PUiSuperBlind.ins.BringIn(gameObject);
		uanim.Play("BringInMenu");
		yield return new WaitForSecondsRealtime(uanim.GetLength("BringInMenu"));
		PUiSuperBlind.ins.DissMiss(gameObject);

        // 이제 쇼핑이든 머니도전하기든 해도 됨
        m_isGained = true;

        // 초기화면으로 돌아가면서 아직 샵으로 가거나 도전을 안 했을 경우 전면광고를 보여준다.
        if(PAdMob_Interstitial.ins.IsReady())
        {
            // An interstitial ad is shown only when one is already loaded; otherwise the menu
            // appears without an ad.
            PAdMob_Interstitial.ins.Show();
        }
        
    }

    private void Update_Lng()
	{
		m_lng_btn_gain.text = Msg.BTN_GAIN;
		m_lng_btn_gainWithAds.text = Msg.BTN_GAIN_WITH_ADS;
	}

    #endregion
}
