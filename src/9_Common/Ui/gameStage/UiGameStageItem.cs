/*
 * One stage button. Awake finds the owning UiGameStage and an Animator on this object or above it.
 * Initlize, called by UiGameStage, sets the chapter, prepares mPAnim, writes the labels, plays the
 * lock or unlock state and raises the effect's render queue. Clicks go to UiGameStage.Selected,
 * which calls back into Selected(bool) to fire animator triggers and toggle the effect.
 */
using UnityEngine;
public class UiGameStageItem : MonoBehaviour {
	UiGameStage mUiGameStage;
	
	Animator mAnim;
	public PAnimRoot mPAnim;

	public int chapter = 1;
	/// <summary>
	/// subStage comes from the inspector; chapter is overwritten by Initlize.
	/// </summary>
	public int subStage = 1;

	
	public GameObject m_effect_selected;

	public UILabel m_lbStageMode;
	public UILabel lbStage;


	void Awake()
	{
		mUiGameStage = GetComponentInParent<UiGameStage>();
		// GetComponentInParent also checks this object first, so the Animator may sit here or on
		// any ancestor.
		mAnim = this.GetComponentInParent<Animator>();
	}
	
	public void OnPress(bool isPress){
	}
	
	public void Selected(bool v)
	{
		if (v)
		{
			PlaySelectedAnimation();
		}
		else
		{
			StopSelectedAnimation();
		}
	}

	void StopSelectedAnimation()
	{
		mAnim.SetTrigger("unselected");
		SelectedEffect(false);
	}

	private void SelectedEffect(bool _b)
	{
		if (m_effect_selected != null)
		{
			m_effect_selected.SetActive(_b);
		}
	}

	public void OnClick(){
		mUiGameStage.Selected(this);
	}

	internal void Initlize(int _chapter)
	{
		this.chapter = _chapter;
		//여기서 안하면 update에 animation을 계속 갱신함...
		mPAnim.Initlize();
		UpdateStageNumber();

		Initlize_UpdateLock();

		Update_Language();
		if (m_effect_selected != null)
		{
			// Example: a panel starting queue of 3000 draws the effect at 3005.
			OBTADOR.UtilRenderer.ChangeRenderQ(m_effect_selected, UiGameStagePack.ins.m_panel.startingRenderQueue + 5, true);
		}
	}

	private void Update_Language()
	{
		if (m_lbStageMode != null)
		{
			m_lbStageMode.text = Msg.MODE_STAGE;
		}
	}

	private void Initlize_UpdateLock()
	{
		// Tutorial-locked stages are judged by the tutorial step, not by inventory, using the same
		// rule as UiGameStage.Selected.
		bool _tutorialLock = TutorialSystem.IsTutorialLockStage(this.chapter, this.subStage);

        if (_tutorialLock)
		{
			int _tutorialStep = LocalPlayer.ins.localDisk.GetTutorialStep();
			bool _open = TutorialSystem.IsOpenStage_ForTutorial(this.chapter, this.subStage, _tutorialStep);
			if (_open)
			{
				mPAnim.Play("Initlize_UnLock"); 
			}
			else
			{
				mPAnim.Play("Initlize_Lock");
			}
		}
		else
		{
			bool _unlocked = LocalPlayer.ins.inven_chapter_stage.IsUnLock(this.chapter, this.subStage);
			if (_unlocked)
			{
				mPAnim.Play("Initlize_UnLock");
			}
			else
			{
				mPAnim.Play("Initlize_Lock");
			}
		}
	}

	private void UpdateStageNumber()
	{
		// Uses the owning stage's chapter, which matches this.chapter after Initlize.
		lbStage.text = string.Format(MsgFixed.X_STAGE_X,mUiGameStage.chapter, subStage);
	}


	internal void UnLockStage()
	{
		// Plays only the unlock animation; the inventory is not touched here.
		mPAnim.Play("Unlock");
	}

	internal void PlaySelectedAnimation()
	{
		mAnim.SetTrigger("selected");
		SelectedEffect(true);
	}
}
