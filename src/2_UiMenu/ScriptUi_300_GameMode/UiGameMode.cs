/*
 * Runs the game-mode popup with four tiles, Stage, User, Extra1 and Extra2, each cloned from one
 * template under its own root. Showing the popup refreshes every tile and selects Stage on the
 * first showing after Awake, or when nothing is selected. The first tap on a tile selects it; a
 * tap on the already selected tile enters that mode through MainScene.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiGameMode : UiPopup5{
	bool m_initlized;
	public GameObject m_resItem;
	public Transform m_rootStage;
	public Transform m_rootUser;
	public Transform m_rootExtra1;
	public Transform m_rootExtra2;
	/// <summary>
	/// Keyed by mode; the Initlize guard keeps the four Add calls from running twice, which would
	/// throw on duplicate keys.
	/// </summary>
	Dictionary<eModeList, UiGameModeItem> m_dicItems = new Dictionary<eModeList, UiGameModeItem>();

	/// <summary>
	/// Reset in On_Awake. The first SelectMode only marks its mode and skips deselecting, because
	/// the static lastSelected can still name a mode from an earlier instance.
	/// </summary>
	bool m_isFirstSelect = true;
	/// <summary>
	/// Static, so the value outlives this instance.
	/// </summary>
	public static eModeList lastSelected { get; private set; }

	public static UiGameMode ins { get; private set; }

	protected override void On_Awake()
	{
		base.On_Awake();
		ins = this;
		m_isFirstSelect = true;
	}
	protected override void On_Destroy()
	{
		base.On_Destroy();
		if (ins == this)
		{
			ins = null;
		}
	}
	public void Initlize()
	{
		if (m_initlized == false)
		{
			m_initlized = true;
			m_dicItems.Add(eModeList.Stage, MakeItem(m_rootStage, eModeList.Stage));
			m_dicItems.Add(eModeList.User, MakeItem(m_rootUser, eModeList.User));
			m_dicItems.Add(eModeList.Extra1, MakeItem(m_rootExtra1, eModeList.Extra1));
			m_dicItems.Add(eModeList.Extra2, MakeItem(m_rootExtra2, eModeList.Extra2));
			// The template is hidden after cloning; MakeItem switches each clone on.
			m_resItem.SetActive(false);
		}
	}


	private UiGameModeItem MakeItem(Transform _root, eModeList _mode)
	{
		var _ins = Instantiate(m_resItem, _root);
		_ins.SetActive(true);
		_ins.transform.localPosition = Vector3.zero;
		// The component may sit on a child of the clone, not on its root.
		UiGameModeItem _insComp = _ins.GetComponentInChildren<UiGameModeItem>();
		_insComp.Initlize(_mode);

		return _insComp;
	}

	protected override void On_BringInBefore()
	{
		base.On_BringInBefore();
		foreach (var v in m_dicItems)
		{
			v.Value.UpdateDisplay();
		}
		if (m_isFirstSelect || lastSelected == eModeList.None)
		{
			SelectMode(eModeList.Stage);
		}
	}



	private void SelectMode(eModeList _selectedMode)
	{
		if (m_isFirstSelect)
		{
			m_isFirstSelect = false;
			lastSelected = _selectedMode;
			m_dicItems[lastSelected].Selected(true);
			return;
		}
		if (_selectedMode == lastSelected)
		{
			//이전에 선택했던 거랑 같으면 넘어김.
			return;
		}

		// m_dicItems has no None key, so this check avoids a failed lookup.
		if (lastSelected != eModeList.None)
		{
			m_dicItems[lastSelected].Selected(false);
		}
		lastSelected = _selectedMode;
		m_dicItems[lastSelected].Selected(true);
	}

	internal void SelectItem(UiGameModeItem _item)
	{
		// Second tap on the same tile: enter the mode straight away instead of reselecting it.
		if (lastSelected == _item.mode)
		{
			//이전에 눌렸던 거랑 같으면
			//바로 선택.
			MainScene_Menu_Change(_item.mode);
		}
		else
		{
			SelectMode(_item.mode);
		}
	}

	void MainScene_Menu_Change(eModeList _mode)
	{
		// Only Stage and User switch menus; other modes fall through with no action.
		switch (_mode)
		{
			case eModeList.Stage:
				MainScene.ins.In_Menu_Stage();
				break;
			case eModeList.User:
				MainScene.ins.In_Menu_Mode_User();
				break;
		}
	}
}
