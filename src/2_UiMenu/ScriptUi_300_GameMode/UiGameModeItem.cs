/*
 * Shows one mode tile. UpdateDisplay turns on only the child graphics for its mode. Extra1 and
 * Extra2 show the update placeholder and have their collider disabled. Selected swaps between the
 * normal and active roots, and a click is forwarded to UiGameMode.ins.
 */
using UnityEngine;

public class UiGameModeItem : MonoBehaviour {

	public eModeList mode;


	public GameObject m_normal_stage;
	public GameObject m_normal_user;
	public GameObject m_normal_update;
	public GameObject m_selected_stage;
	public GameObject m_selected_user;
	
	public GameObject m_normalRoot;//노멀 
	public GameObject m_activeRoot;//클릭하면 활성화 되는 방식.

	[Header("번역 라벨")]
	public UILabel m_lng_normal_stage;
	public UILabel m_lng_normal_user;
	public UILabel m_lng_normal_update;

	public UILabel m_lng_selected_stage;
	public UILabel m_lng_selected_user;

	public void Initlize(eModeList _mode)
	{
		this.mode = _mode;
	}

	internal void UpdateDisplay()
	{
		Update_Lng();
		ActiveEachItem();
		Disable_Item();
	}

	private void Disable_Item()
	{
		// Extra1 and Extra2 get a disabled collider, so they cannot be clicked; the other modes
		// keep it enabled.
		bool _enable = mode == eModeList.Extra1 || mode == eModeList.Extra2;
		_enable = !_enable;
		GetComponent<Collider2D>().enabled = _enable;
	}

	private void Update_Lng()
	{
		//번역.
		m_lng_normal_stage.text = Msg.MODE_STAGE;
		m_lng_normal_user.text = Msg.MODE_USER;
		m_lng_normal_update.text = Msg.PREPARE_UPDATE;

		m_lng_selected_stage.text = Msg.MODE_STAGE;
		m_lng_selected_user.text = Msg.MODE_USER;
	}

	private void ActiveEachItem()
	{
		// Only Stage and User have selected variants; Extra modes show m_normal_update alone.
		m_normal_stage.SetActive(mode == eModeList.Stage);
		m_normal_user.SetActive(mode == eModeList.User);
		m_normal_update.SetActive(mode == eModeList.Extra1 || mode == eModeList.Extra2);
		m_selected_stage.SetActive(mode == eModeList.Stage);
		m_selected_user.SetActive(mode == eModeList.User);
	}
		

	internal void Selected(bool _b)
	{
		// Exactly one of the two roots is active at any time.
		m_normalRoot.SetActive(_b == false);
		m_activeRoot.SetActive(_b == true);
	}
	

	public void Btn_Click()
	{
		UiGameMode.ins.SelectItem(this);
	}
}
