using UnityEngine;
// {
//"Data":{
//"cmd":"cmd201",
//"result":"1",
//“err_code”:"",
//“err_msg”:"",
//}
//

[System.Serializable()]
public class RData_Result {
    /// <summary>
    /// Only result and cmd are mapped. The other keys in the reply have no field.
    /// </summary>
    public string result = "0";
    public string cmd = "0";
}
