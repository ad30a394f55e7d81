/*
 * Gathers the child UiDifficultyItem components once, keyed by difficulty, and highlights the
 * saved difficulty. Clicks call Select, which only writes the value to localDisk; the highlight
 * moves in OnChangedDifiiculty when GameEvent's onChangedDifficulty supplies a value. The
 * mActiveEvent flag keeps the handler to one subscription across repeated Initlize calls, and it
 * is removed on destroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiDifficultyRoot : MonoBehaviour {
	Dictionary<Difficulty, UiDifficultyItem> mItems = new Dictionary<Difficulty, UiDifficultyItem>();
	
	internal UiDifficultyItem lastSelectedItem;

	bool mActiveEvent;
	public void Initlize()
	{
		if (mItems.Count == 0)
		{
			// Inactive children are included; two children with the same difficultyType would make
			// Add throw.
			var __items = GetComponentsInChildren<UiDifficultyItem>(true);
			for (int i = 0; i < __items.Length; i++)
			{
				mItems.Add(__items[i].difficultyType, __items[i]);
				__items[i].Initlize(this);
			}
			OnChangedDifiiculty(LocalPlayer.ins.localDisk.difficulty);
		}
		AddEvent();
	}

	void OnDestroy()
	{
		RevEvent();
	}

	internal void Select(UiDifficultyItem _uiDifficultyItem)
	{
		// The highlight is not changed here.
		LocalPlayer.ins.localDisk.SetDifficulty(_uiDifficultyItem.difficultyType);
	}

	void AddEvent()
	{
		if (mActiveEvent == false)
		{
			mActiveEvent = true;
			GameEvent.ins.onChangedDifficulty += OnChangedDifiiculty;
		}
	}
	void RevEvent()
	{
		if (mActiveEvent)
		{
			mActiveEvent = false;
			// GameEvent.ins may already be gone when this object is destroyed.
			if (GameEvent.ins != null)
			{
				GameEvent.ins.onChangedDifficulty -= OnChangedDifiiculty;
			}
		}
	}

	void OnChangedDifiiculty(Difficulty _difficulty)
	{
		// Receiving the current difficulty again changes nothing.
		if (lastSelectedItem != null && lastSelectedItem.difficultyType == _difficulty)
		{
			return;
		}
		if (lastSelectedItem != null)
		{
			lastSelectedItem.Selected(false);
		}
		// The indexer throws if no child item exists for this difficulty.
		lastSelectedItem = mItems[_difficulty];
		lastSelectedItem.Selected(true);
	}
}
