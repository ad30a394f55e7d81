/*
 * Request body for the gem purchase check, sending user code and price.
 */
using UnityEngine;
using MiniJSON;

/*
    {
	"result": "1",
	"err_code": "0",
	"err_msg": ""
}
*/


[System.Serializable]
public class SData_BuyJemCheck
{
    public string cmd = "cmd016";
    public string user_code;
    public string price;

}
