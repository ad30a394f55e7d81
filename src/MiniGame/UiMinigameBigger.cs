/*
 * Popup that offers a bigger player size for the next mini game round in exchange for watching an
 * ad. Game time is frozen through this popup's time scaler while it is shown, and the freeze is
 * released when the dismiss ends. The ad button blocks input until the ad result arrives. On
 * success it flags the bigger size and closes; on failure it shows the ad's message and stays
 * open.
 */
using UnityEngine;

public class UiMinigameBigger : UiPopup5
{
	public static UiMinigameBigger ins { get; private set; }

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
	//-----------------------------------------
	public UILabel m_lng_title;
	public UILabel m_lng_desc;

	protected override void On_BringInBefore()
	{
		base.On_BringInBefore();
		Update_Lng();
	}

	private void Update_Lng()
	{
		m_lng_title.text = Msg.MINIGAME_SIZEUP_TITLE;
		m_lng_desc.text = Msg.MINIGAME_SIZEUP_DESC;
	}
	//-----------------------------------------
	public override void In_BringIn()
	{
		// Speed 0 is registered with this popup as owner, so On_DissMissEnd can remove exactly
		// this adjuster.
		PGameSpeed.ins.GetTimeScaler(this).SetSpeed(0);
		base.In_BringIn();
	}

	protected override void On_DissMissEnd()
	{
		base.On_DissMissEnd();
		PGameSpeed.ins.RemoveTimeAdjuster(this);
	}
	//----------------------------------------------
	public void BtnSeeAds()
	{
		PUiSuperBlind.ins.BringIn(gameObject);
		UiNetConnecting.ins.BringIn(this);
		PAds.ins.ShowAd(_resultShowAds =>
		{
			PUiSuperBlind.ins.DissMiss(gameObject);
			UiNetConnecting.ins.DissMiss(this);
			if (_resultShowAds.isSuccess)
			{
				MiniGame1.SetNextPlayerSizeToBig(true);
				In_DissMiss();
			}
			else
			{
				UiAsk.Ins.In_BringIn_Message(Msg.Notice, _resultShowAds.message, AskType.Yes);
			}
		});
	}
	//-----------------------------------------
	public bool IsActive()
	{
		return gameObject.activeSelf;
	}
	public void BtnCancel()
	{
		In_DissMiss();
	}
}
