using UnityEngine;

// 푸시알림 on-off
//  cmd = "cmd207"
//  user_code = 유저 코드
//  push = "알림 on-off 설정 값"


[System.Serializable()]
public class SData_Game_Preferences {
    public string cmd = "cmd207";
    public string user_code = "-1";
    public string push = "1";       // 0: 꺼짐, 1 : 켜짐 

    /// <summary>
    /// push is always rewritten here, so the default never reaches the server. user_code is also
    /// refreshed from the last login.
    /// </summary>
    public void SetInfo( bool _on ){

        this.user_code = NetManager.last_rdata_login.user_code;
        
        if(_on){
            push = "1";  // on..
        }else{
            push = "0"; // off
        }


    }
}
