/*
 * Holds the item list response. Parse converts result and then each entry's item_code, so
 * itemCode_int values are valid only after the outer Parse has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

[System.Serializable]
public class RData_ItemList
{
    public string cmd = "";
    public string result = "0";
    public string message = Msg.Err_Unknown;

    /// <summary>
    /// Starts as an empty list, so Parse on a fresh instance loops zero times.
    /// </summary>
    public List<RData_ItemList_Data> list = new List<RData_ItemList_Data>();

    public int result_int { get; private set; }


    public void Parse(){
        result_int = int.Parse(result);

        for( int i = 0 ; i < list.Count ; i++ ){
            list[i].Parse();
        }
    }
}

[System.Serializable]
public class RData_ItemList_Data{
    public  string item_code = "0"; 

    public int itemCode_int { get; private set; }

    public void Parse()
    {
        itemCode_int = int.Parse(item_code);

    }
}
