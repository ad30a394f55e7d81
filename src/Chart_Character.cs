/*
 * Loads the character chart into a static dictionary of per-character rows keyed by the id column.
 * Each row carries a price, a shop type, and HP and score bonuses, including an HP bonus for each
 * hit judgement.
 */
using System.Collections.Generic;

// the characters (Resources/Chart/Chart_Character.txt); who owns which comes from the server
public class Chart_Character
{
    public const int START_ID = 1;
    public static Dictionary<int, Chart_Character_Data> dicData = new Dictionary<int, Chart_Character_Data>();

    internal static void Load()
    {
        // A new dictionary is assigned rather than the old one being refilled, so a reference kept
        // from before a reload still sees the old rows. The judge map holds exactly the four judge
        // types, each read from its own hp_ column.
        dicData = Chart_Manager.ReadDic("Chart_Character", "id", row => new Chart_Character_Data {
            id = row.Int("id"),
            name_id = row.Int("name_id"),
            desc_id = row.Int("desc_id"),
            price = row.Int("price"),
            shop_type = row.Int("shop_type"),
            dash_bonus_hp = row.Int("dash_bonus_hp"),
            dash_bonus_score = row.Int("dash_bonus_score"),
            maxcombo_bonus = row.Int("maxcombo_bonus"),
            dicJudgeBonusHp = new Dictionary<HitJudgeType, int> {
                { HitJudgeType.Perfect, row.Int("hp_perfect") },
                { HitJudgeType.Good, row.Int("hp_good") },
                { HitJudgeType.Bad, row.Int("hp_bad") },
                { HitJudgeType.Miss, row.Int("hp_miss") },
            },
        });
    }
}

public class Chart_Character_Data
{
    public int id;
    public int name_id;
    public int desc_id;
    public int price;
    // Const.BUY_TYPE_*: 1 gems, 3 M.Pay
    public int shop_type;
    public int dash_bonus_hp;
    public int dash_bonus_score;
    public int maxcombo_bonus;
    public Dictionary<HitJudgeType, int> dicJudgeBonusHp;

    public bool IsJemCharacter()
    {
        // Compares as text: a shop_type of 1 becomes "1" before it is matched against the
        // constant.
        return shop_type.ToString() == Const.BUY_TYPE_JEM;
    }

    public int GetCost()
    {
        return price;
    }
}
