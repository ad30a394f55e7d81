/*
 * Popup announcing a received item. It shows the given text, picks a gem or gold icon from the
 * item category, and runs the caller's callback once its dismiss has finished. Ready loads and
 * instantiates the prefab under the UI root only when no instance is registered.
 */
using UnityEngine;

public class UiGetItem : UiPopup5
{
	public static UiGetItem ins { get; private set; }

	public static void Ready()
	{
		if (ins == null)
		{
			Instantiate(Resources.Load<GameObject>("Ui/UiGetItem"), PUiRoot.Ins.transform);
		}
	}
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
	//--------------------------------------------
	public UILabel lbText;
	public UISprite icon;
	//--------------------------------------------	
	System.Action m_onDissMiss;
	//----------------------------------------------
	private void UpdateDisplay(GetItemData _data, string _ment)
	{
		lbText.text = _ment;
		// Categories other than Gem and Gold keep whatever icon sprite the previous showing left.
		switch (_data.itemCategory)
		{
			case eItemCategory.Gem:
				{
					icon.spriteName = "Jem_base";
					icon.MakePixelPerfect();
				}
				break;
			case eItemCategory.Gold:
				{
					icon.spriteName = "Ui_Shop_Icon_Coins";
					icon.MakePixelPerfect();
				}
				break;
		}
	}
	//----------------------------------------------
	public void In_BringIn(GetItemData _data, string _ment, System.Action _onDissMiss)
	{
		// While already shown, a new request is dropped and its text and callback are not stored.
		if (mFsm.currentState != State.BRING_IN)
		{
			UpdateDisplay(_data, _ment);
			m_onDissMiss = _onDissMiss;
			base.In_BringIn();
		}
	}
	protected override void On_DissMissEnd()
	{
		base.On_DissMissEnd();
		m_onDissMiss?.Invoke();
	}
}
