/*
 * Displays one row of the ranking list. UiRank stores a record with SetInfo or clears it with
 * SetNullInfo, then calls UpdateDisplay to redraw the badge, frame, face, name and score from that
 * record. Ranks "1", "2" and "3" each get their own badge and frame plus the ranker score label.
 * "-1" and every other rank share the etc objects, and ranks other than "-1" are printed as text.
 * Without a record the row shows "-", no face, the no-record name and a score of 0.
 */
using UnityEngine;
using DG.Tweening;

public class UiRankItem : MonoBehaviour
{
	/// <summary>
	/// Null means the row has no data. Its rank is a string and is compared as text, not as a
	/// number.
	/// </summary>
	private RData_RankList_Rank m_rank;
	[Header("점수")]
	public UILabel m_lbScoreEtc;
	public UILabel m_lbScoreRanker;

	[Header("이름")]
	public UILabel m_lbName;
	[Header("얼굴")]
	public UISprite m_stFace;
	[Header("프레임")]
	public GameObject m_frame_g;
	public GameObject m_frame_s;
	public GameObject m_frame_c;
	public GameObject m_frame_etc;
	[Header("랭크")]
	public GameObject m_rank_1;
	public GameObject m_rank_2;
	public GameObject m_rank_3;
	public GameObject m_rank_etc;
	public UILabel m_lbEtc;
	internal void SetNullInfo()
	{
		m_rank = null;
	}

	public void UpdateDisplay(){
		Update_Rank();
		Update_Frame();
		Update_Face();
		Update_Name();
		Update_Score();
	}

    private void Update_Score()
    {
        if(m_rank == null){
            m_lbScoreEtc.gameObject.SetActive(true);
            m_lbScoreRanker.gameObject.SetActive(false);
            m_lbScoreEtc.text = "0";
            return;
        }
        string rank = m_rank.rank;
        // The top three use the ranker score label and the rest use the etc label. Only one of the
        // two is active at a time.
        if(rank == "1" || rank == "2" || rank == "3"){
            m_lbScoreRanker.gameObject.SetActive(true);
            m_lbScoreEtc.gameObject.SetActive(false);
            m_lbScoreRanker.text = PUtil.ToMoney(m_rank.score);
        }else{
            m_lbScoreRanker.gameObject.SetActive(false);
            m_lbScoreEtc.gameObject.SetActive(true);
            m_lbScoreEtc.text = PUtil.ToMoney(m_rank.score);
        }
    }

    private void Update_Name()
	{
		if (m_rank == null)
		{
			m_lbName.text = Msg.NO_RECORD;
			return;
		}

		m_lbName.text = m_rank.nick_name;
	}

    private void Update_Face()
    {
        if(m_rank == null){
            m_stFace.gameObject.SetActive(false);
            return;
        }
        m_stFace.gameObject.SetActive(true);
        // The face sprite name comes from the record's character code through the shop character
        // sprite names, and the sprite is then resized to its native size.
        m_stFace.spriteName = UiSpriteName.GetShopCharacter(m_rank.GetCharCode());
        m_stFace.MakePixelPerfect();
    }

    private void Update_Frame()
    {
        if(m_rank == null){
            m_frame_g.SetActive(false);
            m_frame_s.SetActive(false);
            m_frame_c.SetActive(false);
            m_frame_etc.SetActive(true);
            return;
        }
        switch (m_rank.rank)
        {
            case "1":
                m_frame_g.SetActive(true);
                m_frame_s.SetActive(false);
                m_frame_c.SetActive(false);
                m_frame_etc.SetActive(false);
                break;

            case "2":
                m_frame_g.SetActive(false);
                m_frame_s.SetActive(true);
                m_frame_c.SetActive(false);
                m_frame_etc.SetActive(false);
                break;

            case "3":
                m_frame_g.SetActive(false);
                m_frame_s.SetActive(false);
                m_frame_c.SetActive(true);
                m_frame_etc.SetActive(false);
                break;
            
            // "-1" is handled like any unlisted rank, so only the etc frame shows.
            case "-1":
            default :
                m_frame_g.SetActive(false);
                m_frame_s.SetActive(false);
                m_frame_c.SetActive(false);
                m_frame_etc.SetActive(true);
                break;
        }
    }

    private void Update_Rank()
    {
        if(m_rank == null){
            m_rank_1.SetActive(false);
            m_rank_2.SetActive(false);
            m_rank_3.SetActive(false);
            m_rank_etc.SetActive(true);
            m_lbEtc.text = "-";
            return;
        }
        switch (m_rank.rank)
        {
            case "1":
                m_rank_1.SetActive(true);
                m_rank_2.SetActive(false);
                m_rank_3.SetActive(false);
                m_rank_etc.SetActive(false);

                break;

            case "2":
                m_rank_1.SetActive(false);
                m_rank_2.SetActive(true);
                m_rank_3.SetActive(false);
                m_rank_etc.SetActive(false);

                break;

            case "3":
                m_rank_1.SetActive(false);
                m_rank_2.SetActive(false);
                m_rank_3.SetActive(true);
                m_rank_etc.SetActive(false);

                break;
            // "-1" shows "-" in the etc badge. Any other unlisted rank, for example "12", is
            // printed as its own text.
            case "-1":
                m_rank_1.SetActive(false);
                m_rank_2.SetActive(false);
                m_rank_3.SetActive(false);
                m_rank_etc.SetActive(true);
                m_lbEtc.text = "-";
                break;

            default:
                m_rank_1.SetActive(false);
                m_rank_2.SetActive(false);
                m_rank_3.SetActive(false);
                m_rank_etc.SetActive(true);
                m_lbEtc.text = m_rank.rank;
                break;
        }
    }

    /// <summary>
    /// Only stores the record. Nothing is redrawn until UpdateDisplay runs.
    /// </summary>
    internal void SetInfo(RData_RankList_Rank _data)
    {
        m_rank = _data;
    }
}
