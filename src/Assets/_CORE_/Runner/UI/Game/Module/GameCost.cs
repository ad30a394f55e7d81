/*
 * Stage unlocking always costs 2000 gold; the chapter and stage arguments do not change the price.
 */
using UnityEngine;

public class GameCost
{
    public const int STAGE_OPEN_COST = 2000;

    internal static GameMoney GetStageOpenCost(int chapter, int stage)
    {
        GameMoney cost = new GameMoney();
        cost.moneyType = MoneyType.Gold;
        cost.cost = STAGE_OPEN_COST; 

        return cost;  
    }
}
