/*
 * Runs the gacha popup. The first Initlize clones one UiGachaItem per Chart_Gacha entry into a
 * zigzag strip and links the items into a ring. It also prepares the random box. Each time the
 * popup is shown, the labels are refreshed, every item starts drifting and the box starts cycling.
 * The OK button animates from the open-box panel to the unbox panel. The gacha button sends a
 * request through NetManager; on success it shows the won icon, animates back and re-grays a
 * matching character entry, and on failure it shows the server message. PUiSuperBlind is brought
 * in before every animated transition and dismissed when it ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UiGacha : UiPopup5{
	/// <summary>
	/// Guards Initlize so the strip is built only once; the template is destroyed after the first
	/// build, so a second pass would have nothing to clone.
	/// </summary>
	bool m_initlized;

	/// <summary>
	/// Set in On_Awake; On_Destroy clears it only if it still points at this instance, so a newer
	/// instance is not cleared by an older one being destroyed.
	/// </summary>
	public static UiGacha ins { get; private set; }

	public Transform m_itemRoot;
	public GameObject m_resItem;
	public UiGacha_RandomBox m_randomBox;

	[Header("-번역")]
	public UILabel m_lbGuide;
	public UILabel m_lbOpen;
	public UILabel m_lbOk;
	public UILabel m_lbApply;
	public UiIcon m_icon;

	/// <summary>
	/// Holds the items in chart order. Each item's prevoiusItem is the entry before it, and the
	/// first item points to the last, so UiGachaItem's wrap always has an item to line up behind.
	/// </summary>
	List<UiGachaItem> m_allItems = new List<UiGachaItem>();

	protected override void On_Awake()
	{
		base.On_Awake();
		ins = this;
	}
	protected override void On_Destroy()
	{
		base.On_Destroy();
		if (ins == this)
		{
			ins = null;
		}
	}
	internal void Initlize()
	{
		
		if (m_initlized == false)
		{
			m_initlized = true;
			int _index = 0;
			foreach (var v in Chart_Gacha.dicData)
			{
				var _item = Instantiate(m_resItem, m_itemRoot).GetComponent<UiGachaItem>();
				_item.SetData(v.Value);
				_item.Initlize();
				// Example: index 3 is placed at (420, -140, 0), so odd items sit one row lower
				// than even ones.
				_item.transform.localPosition = CalItemPosition(_index);
				m_allItems.Add(_item);
				if(m_allItems.Count > 1)
				{
					_item.prevoiusItem = m_allItems[m_allItems.Count - 2]; 
				}
				_index++;
			}
			// Closes the ring. With three items, item 0's previous is item 2; with one item, it
			// points to itself.
			m_allItems[0].prevoiusItem = m_allItems[m_allItems.Count - 1];
			Destroy(m_resItem);
			m_randomBox.Initlize();
		}
	}

	protected override void On_BringInBefore()
	{
		base.On_BringInBefore();

		// Labels are rewritten on every showing, so a language change takes effect the next time
		// the popup opens.
		Update_Language();
		for (int i = 0; i < m_allItems.Count; i++)
		{
			m_allItems[i].MoveLikeCloud();
		}
		// Play stops any earlier cycling loop before starting a new one.
		m_randomBox.Play();
	}

	private void Update_Language()
	{
		//-번역
		m_lbGuide.text = Msg.GACHA_DESC1;
		m_lbOpen.text = string.Format(Msg.GACHA_OPEN_BYGOLD, PUtil.ToMoney(GameSetting.GACHA_GOLD));
		m_lbOk.text = Msg.GACHA_OK;
		m_lbApply.text = Msg.GACHA_OPEN_APPLY;
	}

	/// <summary>
	/// The x position grows by one item size per index; odd indexes drop by one size in y. Index 0
	/// gives (0, 0, 0) and index 1 gives (140, -140, 0).
	/// </summary>
	Vector3 CalItemPosition(int _index)
	{
		float x = _index * UiGachaItem.size;
		float y = 0;
		if (_index % 2 == 1)
		{
			y = -UiGachaItem.size;
		}

		return new Vector3(x, y, 0);
	}
	protected override void On_BackKeyToDissMiss()
	{
		base.On_BackKeyToDissMiss();
		MainScene.ins.In_Menu_ModeOrStage();
	}


	public void Btn_GachaOk()
	{
		ReadyToGacha();
	}

	private void ReadyToGacha()
	{
		StartCoroutine(ReadyToGacha_Routine());
	}

	/// <summary>
	/// The blind stays up for the whole swap. Waits use real time, so they ignore Time.timeScale.
	/// The extra yield adds one frame between the hide and show clips.
	/// </summary>
	IEnumerator ReadyToGacha_Routine()
	{
		PUiSuperBlind.ins.BringIn(gameObject);
		m_animRoot.Play("OpenBox_Hide");
		m_animRoot.Play("BtnOkHide");
		yield return new WaitForSecondsRealtime(m_animRoot.GetLength("OpenBox_Hide"));
		yield return null;
		m_animRoot.Play("UnBox_Show");
		m_animRoot.Play("BtnGachaShow");
		yield return new WaitForSecondsRealtime(m_animRoot.GetLength("UnBox_Show"));
		PUiSuperBlind.ins.DissMiss(gameObject);
	}

	public void Btn_GachaNow()
	{
		GachaNow();
	}
	private void GachaNow()
	{
		// Both overlays stay up until the reply arrives. The callback removes the connecting
		// overlay, and GachaAfterRoutine later releases the blind on either path.
		PUiSuperBlind.ins.BringIn(gameObject);
		UiNetConnecting.ins.BringIn(this);

		NetManager.Get().Gacha_Send((PResult _result) =>
		{
			UiNetConnecting.ins.DissMiss(this);
			StartCoroutine(GachaAfterRoutine(_result));
		});
	}
	IEnumerator GachaAfterRoutine(PResult _result)
	{
		// UpdateBox and SetIconGray read the won item from NetManager.last_rdata_gacha, not from
		// _result.
		if (_result.isSuccess)
		{

			UpdateBox();
			m_animRoot.Play("UnBox_Hide");
			m_animRoot.Play("BtnGachaHide");
			yield return new WaitForSecondsRealtime(m_animRoot.GetLength("UnBox_Hide"));
			yield return null;
			m_animRoot.Play("OpenBox_Show");
			m_animRoot.Play("BtnOkShow");
			SetIconGray(NetManager.last_rdata_gacha.itemCodeInt);
			yield return new WaitForSecondsRealtime(m_animRoot.GetLength("OpenBox_Show"));
			PUiSuperBlind.ins.DissMiss(gameObject);
		}
		else
		{
			// The blind is released before the message dialog opens.
			PUiSuperBlind.ins.DissMiss(gameObject);
			UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes, null);
		}
	}

	/// <summary>
	/// Only character entries whose chart id equals the won id re-check ownership. Gold entries are
	/// never grayed by this method.
	/// </summary>
	private void SetIconGray(int _targetId)
	{
		for (int i = 0; i < m_allItems.Count; i++)
		{
			var _category = m_allItems[i].data.itemCategoryE;
			switch (_category)
			{
				case eItemCategory.Gold:
					break;
				case eItemCategory.EvenuteCharacter:
				case eItemCategory.RpgCharacter:
					if (_targetId == m_allItems[i].data.id)
					{
						m_allItems[i].UpdateToGrayIfHas();
					}
					break;
			}
		}
	}

	void UpdateBox()
	{
		// The 10 is passed on as the depth of the icon's sprite.
		m_icon.UpdateGachaIcon(NetManager.last_rdata_gacha.itemCodeInt, 10);
	}
}
