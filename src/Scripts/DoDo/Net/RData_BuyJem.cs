/*
 * Holds the gem purchase response's result code and message text.
 */
using System;
using UnityEngine;
using MiniJSON;


[System.Serializable]
public class RData_BuyJem
{
    public string result = "0";
    public string message = "";

}
