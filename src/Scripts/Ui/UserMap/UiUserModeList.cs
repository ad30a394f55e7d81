/*
 * Lists user maps from Chart_UserMap and fetches their play counts from the server each time the
 * list finishes opening. Initlize builds the items once. On_BringInBefore refreshes their display,
 * On_BringInEnd requests the counts, and PlayCount_Result fills each item's count. Select either
 * opens the BBS link or starts a game in User mode.
 */
using System.Collections.Generic;

using UnityEngine;

public class UiUserModeList : UiPopup5
{
	bool m_initlized;
	public List<UiUserModeListItem> items = new List<UiUserModeListItem>();
	public UIGrid gridItem;
	public GameObject resItem;


	public static UiUserModeList ins { get; private set; }
	// =========================================================================
	protected override void On_Awake()
	{
		base.On_Awake();
		ins = this;
	}

	protected override void On_Destroy()
	{
		base.On_Destroy();
		if ( ins == this )
		{
			ins = null;
		}
	}


	// =========================================================================
	protected override void On_BringInBefore()
	{
		base.On_BringInBefore();

		for (int i = 0; i < items.Count; ++i)
		{
			items[i].Update_Display();
		}

	}
	
	// =========================================================================
	public void Initlize()
	{
		if (!m_initlized)
		{
			m_initlized = true;

			foreach ( KeyValuePair<int, Chart_UserMap_Data> keyvalue in Chart_UserMap.dicData )
			{
				AddItem(keyvalue.Value);
			}

			// The template is removed before Reposition, so only the clones are laid out.
			DestroyImmediate(resItem);

			gridItem.Reposition();
		}
	}

	// =========================================================================
	public void Select( UiUserModeListItem _item)
	{
		// An entry with domino_id 0 leads to the BBS instead of a playable map, and its count
		// always shows "0".
		if ( _item.data.domino_id == 0 )
		{
			GameUtil.Open_GLink_DominoBBS();
			return;
		}

		GameAnalytics.UserModePlay(_item.data);
		LocalPlayer.ins.Set_UserMap_Info(_item.data);
		MainScene.ins.In_StartGame(eModeList.User);
	}

	// =========================================================================
	void AddItem(Chart_UserMap_Data _data)
	{
		UiUserModeListItem item = Instantiate(resItem, gridItem.transform).GetComponent<UiUserModeListItem>();
		item.SetData(_data);
		items.Add(item);
	}

	protected override void On_BackKeyToDissMiss()
	{
		base.On_BackKeyToDissMiss();
		MainScene.ins.In_Menu_Mode();
	}


	protected override void On_BringInEnd()
	{
		base.On_BringInEnd();


		Start_Update_ViewCount();
	}




	void Start_Update_ViewCount()
	{
		PUiSuperBlind.ins.BringIn(gameObject);
		UiNetConnecting.ins.BringIn(this);
		NetManager.Get().PlayCount(NetCode.GAME_TYPE_USER, PlayCount_Result);
	}



	/// <summary>
	/// The view counts are updated from NetManager.last_rdata_playCount whatever the result.
	/// </summary>
	void PlayCount_Result(PResult _result)
	{
		UiNetConnecting.ins.DissMiss(this);
		PUiSuperBlind.ins.DissMiss(gameObject);

		Update_ViewCount();
	}



	void Update_ViewCount()
	{
		for (int i = 0; i < items.Count; ++i)
		{
			int chapter = items[i].data.chapter;

			if ( items[i].data.domino_id != 0 )
			{
				items[i].Update_ViewCount( GetViewCount(chapter) );
			}
			else
			{
				items[i].Update_ViewCount("0");
			}
		}
	}

	string GetViewCount(int _id)
	{
		string search = _id.ToString();

		// This is a linear search on the string form of the chapter. Chapter 12 matches the first
		// entry whose no is "12", and no match gives "0".
		List<RData_PlayCount_List> dataList = NetManager.last_rdata_playCount.list;
		for (int i = 0; i < dataList.Count; ++i)
		{
			if ( dataList[i].no.Equals(search) )
			{
				return dataList[i].use_count;
			}
		}
		return "0";
	}
}
