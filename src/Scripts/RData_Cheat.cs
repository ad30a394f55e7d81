/*
 * Holds a response with gold and gem amounts. Parse converts result, gold and gem to ints in that
 * order, and int.Parse throws if any of them is empty or non-numeric.
 */
using System;
using UnityEngine;

/*

    {"result":"0","user_code":"114","premium":"1000","gold":"100","gem":"10","expirationDate":"2017-03-08"}

 */


[System.Serializable()]
public class RData_Cheat
{
    public string result = "0";
    public string gold = "0";
    public string gem = "0";
    public string message = Msg.Err_Unknown;

    public int result_int { get; private set; }
    public int gold_int { get; private set; }
    public int gem_int { get; private set; }

    public void Parse() {


        result_int = int.Parse(result);
        gold_int = int.Parse(gold);
        gem_int = int.Parse(gem);

    }
}
