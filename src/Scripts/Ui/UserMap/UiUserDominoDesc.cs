/*
 * Popup describing user-made domino maps, with a button that calls GameUtil.Open_GLink_DominoBBS.
 * Its two labels are refilled from Msg every time it opens, so they follow the current Msg values.
 */
using UnityEngine;


public class UiUserDominoDesc : UiPopup5
{
	public UILabel m_lng_desc1;
	public UILabel m_lng_goBBS;

	public static UiUserDominoDesc ins { get; private set; }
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
	public void Btn_GoBBS()
	{
		GameUtil.Open_GLink_DominoBBS();
	}



	// =========================================================================
	protected override void On_BringInBefore()
	{
		base.On_BringInBefore();

		Update_Lng();
	}

	void Update_Lng()
	{
		m_lng_goBBS.text = Msg.GO_BBS;
		m_lng_desc1.text = Msg.PROPOSE_USER_DOMINO_DESC;
	}



	// =========================================================================

}
