/*
 * Shows a gacha entry's icon and localized name. UpdateGachaIcon removes the previously spawned
 * icon, spawns the new one from Chart_Gacha and sets the name when a label is assigned. The
 * overload with a depth also finds the first UISprite and applies the depth to it.
 */
using UnityEngine;

public class UiIcon : MonoBehaviour {
	GameObject m_lastIcon;
	
	public UILabel m_lbName;
	UISprite m_stIcon;

	internal void UpdateGachaIcon(int _id)
	{
		DeleteIcon();
		// The dicData indexer throws for an id missing from the chart.
		m_lastIcon = GameResources.InstantiateUiIcon(Chart_Gacha.dicData[_id].icon_name, transform);
		Update_Name(_id);
	}

	private void Update_Name(int _id)
	{
		if (m_lbName == null)
		{
			return;
		}
		m_lbName.text = Chart_Lng.Get(Chart_Gacha.dicData[_id].name_id);
	}

	internal void UpdateGachaIcon(int _id, int _depth)
	{
		UpdateGachaIcon(_id);
		FindSprite();
		SetDepth(_depth);
	}

	private void SetDepth(int _depth)
	{
		if(m_stIcon != null)
		{
			m_stIcon.depth = _depth;
		}
	}

	void FindSprite()
	{
		m_stIcon = null;
		// Searches this object and then its children, inactive ones included, and takes the first
		// UISprite found.
		m_stIcon = GetComponentInChildren<UISprite>(true);
	}

	void DeleteIcon()
	{
		if (m_lastIcon != null)
		{
			// DestroyImmediate removes the old icon at once, so FindSprite cannot find its sprite;
			// Destroy would delay removal to the end of the frame.
			DestroyImmediate(m_lastIcon);
		}
	}
}
