/*
 * Holds result and message for the gem purchase check response.
 */
using System;
using UnityEngine;
using MiniJSON;

[System.Serializable]
public class RData_BuyJemCheck
{
    public string result = "0";
    public string message = "";

}
