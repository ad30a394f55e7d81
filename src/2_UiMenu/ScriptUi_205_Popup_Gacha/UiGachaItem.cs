/*
 * Shows one gacha chart entry on the popup's scrolling strip. SetData must come before Initlize,
 * which builds the icon and value label and grays the entry if it is already owned. MoveLikeCloud
 * then drifts the item left forever, wrapping it to sit one slot after its prevoiusItem.
 */
using System.Collections;
using UnityEngine;

public class UiGachaItem : MonoBehaviour {
	
	public UiGachaItem prevoiusItem;
	/// <summary>
	/// Static spacing shared by the popup's layout and by the wrap in Co_MoveLikeCloud.
	/// </summary>
	public static float size = 140;
	public Chart_Gacha_Data data { get; private set; }
	public GameObject m_icon;
	public UILabel m_lbValue;

	/// <summary>
	/// Starts at -1, so the first Initlize always builds; a later Initlize with the same data id
	/// does nothing.
	/// </summary>
	int m_lastId = -1;

	public void SetData(Chart_Gacha_Data _data)
	{
		this.data = _data;
	}
	public void Initlize()
	{
		if (data.id != m_lastId)
		{
			Update_Icon();
			Update_Value();
		}
	}

	private void Update_Icon()
	{
		// DestroyImmediate removes the old icon at once rather than at the end of the frame,
		// before the new one is spawned under this transform.
		DestroyImmediate(m_icon);
		m_icon = GameResources.InstantiateUiIcon(data.icon_name, transform);
		switch (data.itemCategoryE)
		{
			case eItemCategory.Gold:
				// Gold icons are raised 15 units; character icons keep their spawn position.
				m_icon.transform.localPosition = new Vector3(0, 15, 0);
				break;

			case eItemCategory.RpgCharacter:
			case eItemCategory.EvenuteCharacter:
				break;
		}

		m_lastId = data.id;
		UpdateToGrayIfHas();
	}

	public void UpdateToGrayIfHas()
	{
		if (LocalPlayer.ins.inven_item2.HasItem(data.id))
		{
			GameUtil.MakeIconGray(transform);
		}
	}

	private void Update_Value()
	{
		switch (data.itemCategoryE)
		{
			case eItemCategory.Gold:
				m_lbValue.gameObject.SetActive(true);
				// For gold, item_value goes through PUtil.ToMoney and is then inserted into the
				// MULTI_X format.
				m_lbValue.text = string.Format(MsgFixed.MULTI_X, PUtil.ToMoney(data.item_value));
				break;
			case eItemCategory.RpgCharacter:
			case eItemCategory.EvenuteCharacter:
				m_lbValue.gameObject.SetActive(false);
				break;
		}
	}

	internal void MoveLikeCloud()
	{
		StartCoroutine(Co_MoveLikeCloud());
	}

	/// <summary>
	/// The item moves left at 200 units per second; with a deltaTime of 0.02 that is 4 units a
	/// frame. Once x falls below -300, x becomes the previous item's x plus 140, for example 500
	/// becomes 640. At the same time y flips between 0 and -140, which keeps the zigzag.
	/// </summary>
	IEnumerator Co_MoveLikeCloud()
	{
		var _tn = transform;
		while (true)
		{
			yield return null;
			var _pos = _tn.localPosition;
			_pos.x -= Time.deltaTime * 200;
			if (_pos.x < -300)
			{
				_pos.x = prevoiusItem.transform.localPosition.x + size;
				if (_pos.y != 0)
				{
					_pos.y = 0;
				}
				else
				{
					_pos.y = -size;
				}
			}
			_tn.localPosition = _pos;
		}
	}
}
