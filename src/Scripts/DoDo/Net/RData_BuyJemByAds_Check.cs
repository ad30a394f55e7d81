/*
 * Response for the ad-reward gem check, keeping only result and message.
 */
using MiniJSON;
using UnityEngine;


[System.Serializable()]
public class RData_BuyJemByAds_Check {
    public string result = "0";
    public string message = "";

    /*
    {
	"result": "1",
	"err_code": "0",
	"cmd": "cmd014"
}
    */

}
