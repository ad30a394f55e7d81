/*
 * Holds the ids of owned items or characters without duplicates, filled from server lists or added
 * one at a time. It also finds the nearest owned character id above or below a given one by
 * scanning Chart_Character.
 */
using System.Collections.Generic;
using UnityEngine;

public class InvenItem {

	List<int> allItems = new List<int> ();

	public void Parse (List<RData_GetCharacterList_Character> _list) {
		for (int i = 0; i < _list.Count; i++) {
			int _code = _list [i].GetCharCode ();
			if (allItems.Contains(_code) == false) {
				allItems.Add (_code);
			}
		}
	}

	internal bool HasItem (int _id) {
		return allItems.Contains (_id);
	}

	internal void Plus (int _id) {
		if (allItems.Contains (_id) == false) {
			allItems.Add (_id);
		}
	}

	internal int GetHasNextCharacter (int _selectedId)	{
		int _first = -1;

		foreach (KeyValuePair<int, Chart_Character_Data> _pair in Chart_Character.dicData)	{
			int _id = _pair.Value.id;

			// _selectedId 보다 큰 녀석들 중에
			if (_id > _selectedId) {
				// 가지고 있는 녀석 중에
				if (HasItem (_id)) {
					// 먼저 찾은 놈이 최초라면, 
					if (_first == -1) {
						_first = _id;
					} else {
						// 그것보다 작으면 최초 셋팅한다.
						if (_id < _first) {
							_first = _id;
						}
					}
				}
			}
		}

		// Result is the smallest owned id above the selection, or -1; owning 1, 3 and 5 with 3
		// selected gives 5.
		return _first;
	}


	/// <summary>
	/// Returns the largest owned id below the selection, or -1; with 1, 3 and 5 owned and 3
	/// selected it gives 1.
	/// </summary>
	internal int GetHasPreviousCharacter(int mSelectedId) {
		int _first = -1;

		foreach (KeyValuePair<int, Chart_Character_Data> _pair in Chart_Character.dicData)	{
			int _id = _pair.Value.id;

			if(_id < mSelectedId)	{
				if (_id > _first) {
					if(HasItem(_id))	{
						_first = _id;
					}
				}
			}
		}

		return _first;
	}

	internal void Plus (List<RData_ItemList_Data> _list) {
		for (int i = 0; i < _list.Count; i++) {
			Plus (_list [i].itemCode_int);
		}
	}
}
