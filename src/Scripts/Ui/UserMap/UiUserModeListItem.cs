using UnityEngine;

// UiUserModeList 의 한 줄: 유저 맵의 이름, 내 최고 점수, 플레이 수. domino_id 0 의 줄은 유저 도미노 신청 안내.
public class UiUserModeListItem : MonoBehaviour
{
	public Chart_UserMap_Data data { get; private set; }
	public UILabel m_lbName;
	public UILabel m_lbScore;
	public UILabel m_lbViewCount;

	public void SetData(Chart_UserMap_Data _data)
	{
		this.data = _data;
		name = _data.id.ToString("00");
	}

	public void Update_Display()
	{
		m_lbName.text = data.Name;
		if (data.domino_id == 0)
		{
			m_lbScore.text = Msg.USER_DOMINO_REQUEST;
		}
		else
		{
			m_lbScore.text = PUtil.ToMoney(LocalPlayer.ins.inven_chapter_user.GetScore(data.chapter, data.stage));
		}
	}

	public void Update_ViewCount(string _count)
	{
		m_lbViewCount.text = _count;
	}

	public void BtnClick()
	{
		UiUserModeList.ins.Select(this);
	}
}
