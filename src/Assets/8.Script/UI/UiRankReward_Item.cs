/*
 * Shows one mode's row in the reward popup. UpdateDisplay fills the mode name, rank and score from
 * NetManager.last_rdata_rank_reward_check for the mode that UiRankReward assigned.
 */
using UnityEngine;
using System;
public class UiRankReward_Item : MonoBehaviour
{
    public eModeList mode = eModeList.Stage;

	public UILabel lbMode;
	public UILabel lbRank;
	public UILabel lbPoint;

    public void UpdateDisplay()
    {
        lbMode.text = Get_Desc_Mode();
        lbRank.text = GetMyRank();
        lbPoint.text = Get_Score();
    }

    private string Get_Score()
    {
        return NetManager.last_rdata_rank_reward_check.GetScore_ByMode(mode);
    }

    private string GetMyRank()
    {
        string rank = NetManager.last_rdata_rank_reward_check.GetRankByMode(mode);
        // "-" means unranked and shows the out-of-rank message. Any other value, for example "7",
        // is formatted with Msg.X_RANK.
        if (rank.Equals("-"))
        {
            return Msg.RANK_REWARD_OUT_RANK;
        }

        return string.Format(Msg.X_RANK, rank);
    }

    private string Get_Desc_Mode()
    {
        switch (mode)
        {
            case eModeList.Stage:
                return Msg.MODE_STAGE;

            case eModeList.User:
                return Msg.MODE_USER;

            default:
                return MsgFixed.UNKNOWN;
        }
    }

}
