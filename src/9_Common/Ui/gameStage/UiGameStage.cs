/*
 * Manages one chapter's stage buttons. Initlize stores the chapter, collects the child items
 * including inactive ones, sets up the difficulty picker, initializes each item with the chapter
 * and restores the saved selection. Selected handles taps. A tutorial-locked stage is refused
 * until the tutorial step opens it. For an unlocked stage, the first tap selects it and raises
 * GameEvent, and a second tap starts the game. A locked stage is bought through BuyManager once
 * the tutorial is finished.
 */
using UnityEngine;
using System.Collections.Generic;
public class UiGameStage : MonoBehaviour {

	public int chapter { get; private set; }
	public UiGameStageItem selectedItem;

	/// <summary>
	/// The item being bought is kept so the result callback knows which item to unlock.
	/// </summary>
	UiGameStageItem mTryBuyStage;
	List<UiGameStageItem> mItems;
	UiDifficultyRoot uiDifficultyRoot;

	internal void Selected(UiGameStageItem _item)
	{
		//튜토리얼 웨이브 중에는 클릭을 막아 준다.
		if (TutorialSystem.IsTutorialLockStage(_item.chapter, _item.subStage))
		{
			int _tutorialStep = LocalPlayer.ins.localDisk.GetTutorialStep();
			bool _open = TutorialSystem.IsOpenStage_ForTutorial(_item.chapter, _item.subStage, _tutorialStep);
			if (_open == false)
			{
				// The message receives stage 1 and the item's subStage minus one; for subStage 3
				// the arguments are 1 and 2.
				int _stage = 1;
				int _subStage = (_item.subStage - 1);
				string _msg = string.Format(Msg.TUTO_FIRST_COMPLETE_TUTORIAL_FOR_STAGE, _stage, _subStage);
				UiAsk.Ins.In_BringIn_Message(Msg.Notice, _msg, AskType.Yes, null);
				return;
			}
		}

		bool _unlocked = LocalPlayer.ins.inven_chapter_stage.IsUnLock(_item.chapter, _item.subStage);
		if (_unlocked)
		{
			// The choice is saved on every tap of an unlocked stage, whether it selects or starts.
			LocalPlayer.ins.localDisk.SetSelectedStage(_item.chapter, _item.subStage);
			LocalPlayer.ins.localDisk.SetSelectedChapter(_item.chapter);
			//누구게임을 눌렀다면..
			if (selectedItem == _item)
			{
				// this.chapter equals the item's chapter, because Initlize hands the same value to
				// every item.
				GameAnalytics.StageModePlay(this.chapter, selectedItem.subStage);
				LocalPlayer.ins.SetStage(this.chapter, selectedItem.subStage);
				MainScene.ins.In_StartGame(eModeList.Stage);
			}
			else
			{
				if (selectedItem != null)
				{
					selectedItem.Selected(false);
				}
				selectedItem = _item;
				selectedItem.Selected(true);
				GameEvent.Event_Ui_SelectedStage(selectedItem.chapter, selectedItem.subStage);
			}
		}
		else
		{
			// A locked stage while the tutorial is unfinished shows a notice and buys nothing.
			if (TutorialSystem.IsTutorialFinished() == false)
			{
				UiAsk.Ins.In_BringIn_Message(Msg.Notice, "튜토리얼 완료 후 구매가능합니다", AskType.Yes, null);
				return;
			}
			BuyStage(_item);
		}
	}

	private void BuyStage(UiGameStageItem _item)
	{
		mTryBuyStage = _item;
		
		BuyManager.ins.BuyStage(mTryBuyStage.chapter, mTryBuyStage.subStage, BuyStage_Result);
	}

	private void BuyStage_Result(PResult _result)
	{
		if (_result.isSuccess)
		{
			// Only success plays the unlock animation; a failure leaves the item unchanged.
			mTryBuyStage.UnLockStage();
		}
	}

	internal void Default_Item_Animation()
	{
		// Replays the selected animation on the remembered item, if it is among the items.
		for (int i = 0; i < mItems.Count; i++)
		{
			if (mItems[i] == selectedItem)
			{
				mItems[i].PlaySelectedAnimation();
			}
		}
	}

	public void Initlize(int _chapter)
	{
		this.chapter = _chapter;
		this.mItems = new List<UiGameStageItem>(this.transform.GetComponentsInChildren<UiGameStageItem>(true));
		Initlize_Difficulty();
		for (int i = 0; i < this.mItems.Count; i++)
		{
			this.mItems[i].Initlize(chapter);
		}

		//설정한 곳을 디폴트 선택으로 한다.
		SelectedItemDefault();
	}
	private void SelectedItemDefault()
	{
		// The saved stage number is matched against each item's subStage.
		int _defaultStage = LocalPlayer.ins.localDisk.GetSelectedStage(this.chapter);
		
		// -1 means no saved stage. Either branch only sets the field and plays no animation;
		// Default_Item_Animation plays it.
		if (_defaultStage == -1)
		{
			selectedItem = null;
			return;
		}
		else
		{
			selectedItem = GetUiGameStageItem(_defaultStage);
		}
	}

	/// <summary>
	/// Linear search by subStage; returns null when no item matches.
	/// </summary>
	private UiGameStageItem GetUiGameStageItem(int _stage)
	{
		if (_stage == -1)
		{
			return null;
		}
		for (int i = 0; i < mItems.Count; i++)
		{
			if (mItems[i].subStage == _stage)
			{
				return mItems[i];
			}
		}
		return null;
	}

	private void Initlize_Difficulty()
	{
		uiDifficultyRoot = this.GetComponentInChildren<UiDifficultyRoot>();
		uiDifficultyRoot.Initlize();
	}

	internal bool IsSelected(UiGameStageItem _item)
	{
		return this.selectedItem == _item;
	}
}
