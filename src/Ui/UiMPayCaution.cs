/*
 * Caution popup about a payment wallet. Its labels are refreshed from Msg before every bring-in,
 * the close button dismisses it, and the other button hands off to GameUtil to open the market or
 * app.
 */
using UnityEngine;

public class UiMPayCaution : UiPopup5
{
	[Header("-번역")]
	public UILabel m_lbTitle;
	public UILabel m_lbDesc;
	public UILabel m_lbOK;
	public UILabel m_lbMoveWallet;

	public static UiMPayCaution ins { get; private set; }

	protected override void On_Awake()
	{
		base.On_Awake();
		ins = this;
	}
	private void OnDestroy()
	{
		if (ins == this)
		{
			ins = null;
		}
	}

	//--------------------
	protected override void On_BringInBefore()
	{
		base.On_BringInBefore();
		Update_Language();
	}

	private void Update_Language()
	{
		m_lbTitle.text = Msg.MPAY_CAUTION_TITLE;
		// The two description messages are joined into one label with a line break.
		m_lbDesc.text = Msg.MPAY_CAUTION_DESC1 + "\n" + Msg.MPAY_CAUTION_DESC2;
		m_lbOK.text = Msg.MPAY_CAUTION_OK;
		m_lbMoveWallet.text = Msg.MAPY_CAUTION_GO_WALLET;
	}

	public void BtnClose()
	{
		In_DissMiss();
	}

	public void Btn_OpenMpay()
	{
		GameUtil.OpenMpayMarketOrMpayApp();
	}
}
