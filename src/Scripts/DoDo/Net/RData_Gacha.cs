using UnityEngine;
using MiniJSON;

/*
    "cmd": "cmd012",
    "result": "1",
    "item_code": "화폐 종류, 아이템 번호",
    "type": "1(token), 2(gold), 3(card)",
    "name": "뽑은 아이템 이름",
    "value": "뽑은 값(token 또는 gold 또는 card number)"
 */

[System.Serializable()]
public class RData_Gacha {

    // 100=>available, 200fail... 
    // 101=>100 total , 201 =>have enough items 
    //202=>have not enough money 203=>have not enough puzzle 204 => jewels

    public string cmd = "cmd012";
    public string result = "0";
    public string item_code = "0";
    public string type = "0";
    public string name = "0";
    public string value = "0";
    public string message = Msg.Err_Unknown;

    /// <summary>
    /// These hold 0 until Parse() runs.
    /// </summary>
    public int valueInt { get; private set; }
    public int itemCodeInt { get; private set; }
    public int resultInt { get; private set; }

    // ============================================
    public void Parse()
    {
        // result, value and item_code must all be integer strings. The name field is never parsed.
        resultInt = int.Parse(result);
        valueInt = int.Parse(value);
        itemCodeInt = int.Parse(item_code);
    }

}
