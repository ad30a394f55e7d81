using UnityEngine;

/* {
"result": "",   0 or 1
“err_code”: "에러코드"         0 or 0보다 큰수
“err_msg”: "",
“reward_gold” : "",
“reward_gem” : "",
}*/

[System.Serializable]
public class RData_Rank_Reward_Gain {

    public string cmd = "0";
    public string result = "0";
    public string message = Msg.Err_Unknown;

    public string reward_gold = "0";
    public string reward_gem = "0";

    public int result_int { get; private set; }
    public int reward_gold_int { get; private set; }
    public int reward_gem_int { get; private set; }
    
    /// <summary>
    /// 
    /// 서버에서 값을 받을때 빈문자열 처리. 어플을 닫거나 시도하면 이런 일이 틈틈이 생김. 
    /// 
    /// </summary>
    public void Parse()
    {
        // Each empty field is skipped, leaving its int at 0 on a fresh instance. Non-numeric text
        // still throws.
        if(!string.IsNullOrEmpty(result))
            result_int = int.Parse(result);

        if(!string.IsNullOrEmpty(reward_gold))
            reward_gold_int = int.Parse(reward_gold);

        if( !string.IsNullOrEmpty( reward_gem ) )
            reward_gem_int = int.Parse(reward_gem);
    }



    // ==============================================
    // N_B109 요청
    // 1. 보상 지급해야할 재화 찾기 ( 골드가 우선 )
    // 2. 보상 받기.

    internal eItemCategory GetRewardCategory()
    {
        // Gold wins over gem. With reward_gold "100" and reward_gem "5", the category is Gold.
        if (reward_gold_int > 0)
        {
            return eItemCategory.Gold;
        }

        if (reward_gem_int > 0)
        {
            return eItemCategory.Gem;
        }

        return eItemCategory.Null;
    }

    /// <summary>
    /// Uses the same order as GetRewardCategory, so category and value describe the same currency.
    /// A value of 0 pairs with eItemCategory.Null.
    /// </summary>
    internal int GetRewardValue()
    {
        if (reward_gold_int > 0)
        {
            return reward_gold_int;
        }

        if (reward_gem_int > 0)
        {
            return reward_gem_int;
        }
        return 0;
    }
}
