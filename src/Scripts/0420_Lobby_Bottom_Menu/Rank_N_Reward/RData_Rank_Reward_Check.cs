/*
 * Holds the rank reward check response. Parse must run before HasReward, because it turns result
 * and every entry's reward into ints. The lookup methods scan reward_list for the first entry
 * whose type matches a mode code and return its rank, score or reward text, falling back to "-" or
 * "0" when nothing matches.
 */
using System.Collections.Generic;
using UnityEngine;

// {
//"cmd": "cmd203",
//"result": "",             0 or 1
//“err_code”: "에러코드",    
//“err_msg”: "",
//reward_list:
//[
//  {
//	“type”	∨(type - 1 : 아케이드, 2 : 시간제한, 3 : 무한맵)
//	“rank”	유저의 순위
//	“user_code”	유저 코드
//	“score”	유저 점수
//	“reward”	일일 보상 유무(값이 있으면 보상 존재)   :  0인경우 미존재, 0보다 큰경우 그 수만큼 보상 존재
//  },
// 
//]
// }



[System.Serializable]
public class RData_Rank_Reward_Check {

    public string cmd = "0";
    public string result = "0";
    public string message = Msg.Err_Unknown;

    public List<RData_Rank_Reward_Check_RewardData> reward_list;

    public int result_int;

    /// <summary>
    /// Converts the enum with GameUtil.ModeToNetCode before comparing, so the match is made on the
    /// server's string code. The first matching entry wins.
    /// </summary>
    public string GetRankByMode( eModeList _mode )
    {
        string mode = GameUtil.ModeToNetCode(  _mode );
        string rankValue = "-";

        for (int i = 0 ; i < reward_list.Count ; i++)
        {
            if (reward_list[i].type.Equals(mode))
            {
                rankValue = reward_list[i].rank;
                break;
            }
        }
        return rankValue;
    }

    public string GetScore_ByMode(eModeList _mode)
    {
        string mode = GameUtil.ModeToNetCode(_mode);
        string scoreValue = "-";

        for (int i = 0; i < reward_list.Count; i++)
        {
            if (reward_list[i].type.Equals(mode))
            {
                scoreValue = reward_list[i].score;
                break;
            }
        }
        return scoreValue;
    }


    /// <param name="_mode">cmd203에서는 mpde가 다른걸 사용함 1,2,4 사용</param>
    /// By Lobby.
    public string GetGoldByMode( string _mode )
    {
        // Unlike the other lookups, this compares the mode string exactly as given, with no
        // conversion, and returns "0" when no entry matches.
        string gold = "0";

        for (int i = 0 ; i < reward_list.Count ; i++)
        {
            if (reward_list[i].type.Equals(_mode))
            {
                gold = reward_list[i].reward;
                break;
            }
        }
        return gold;
    }

    internal void Parse()
    {
        result_int = int.Parse(result);

        for(int i = 0 ; i < reward_list.Count ; i++)
        {
            reward_list[i].Parse();
        }
    }

    /// <summary>
    /// Returns true only when result_int is 1 and at least one entry has reward_int above 0. For
    /// example, result 1 with rewards "0" and "2" gives true, while result 0 gives false whatever
    /// the entries hold.
    /// </summary>
    public bool HasReward()
    {
        if(result_int == 1)
        {
            for (int i = 0; i < reward_list.Count; i++)
            {
                if(reward_list[i].reward_int > 0)
                {
                    return true;
                }
            }
            return false;
        }else
        {
            return false;            
        }
    }
}

[System.Serializable]
public class RData_Rank_Reward_Check_RewardData
{
    public string type;
    public string rank;
    public string user_code;
    public string score;
    public string reward;
    public int reward_int;

    internal void Parse()
    {
        // int.Parse throws on an empty or non-numeric reward string.
        this.reward_int = int.Parse(reward);
    }
}
