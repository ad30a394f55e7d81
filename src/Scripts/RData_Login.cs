using UnityEngine;

/*
출력 명세서 : user_code, nick_name, gold, gem, push, login_key, time, character



{"result":"1",
  "cmd":"cmd001",
  "user_code":"",
  "nick_name":"",
  "gold":"",
  "gem":"",
  "push":"",
  "login_key":"",
  "time":"",
  "character":""
 }


*/

[System.Serializable()]
public class RData_Login {

    public string result = "0";
    public string cmd = "0";


    /// <summary>
    /// 유저 코드
    /// </summary>
    public string user_code = "0";

    /// <summary>
    /// 닉네임
    /// </summary>
    public string nick_name = "";

    /// <summary>
    /// 보유중인 게임내 재화의 양
    /// </summary>
    public string gold = "0";

    /// <summary>
    /// 유료 재화의 양
    /// </summary>
    public string gem = "0";

    /// <summary>
    /// 푸시 알림 여부
    /// </summary>
    public string push = "1";

    /// <summary>
    /// 1 ~ 10 캐릭터 코드 
    /// </summary>
    public string character = "1";

    /// <summary>
    /// time + user_code  + sns_kind + sns_key 를  base64 md5로 인코딩
    /// 위 col 들 값으로 유저 인증 체크 해 주세요
    /// </summary>
    public string login_key = "";

    /// <summary>
    /// 클라이언트에서 보낸 시간
    /// </summary>
    public string time = "0";

    /// <summary>
    /// 상점 활성화 여부
    /// </summary>
    public string shop_flag = "1";

    /// <summary>
    /// 업데이트 공지 필요성
    /// </summary>
    public string is_update = "0";

    /// <summary>
    /// 서버 점검중 공지 필요성
    /// </summary>
    public string is_manage = "0";

    // =================================
    internal int GetResultCode()
    {
        // Throws unless result holds an integer string.
        return int.Parse(this.result);
    }

    internal bool isMpayOpen()
    {
        // Each flag check is true only for the exact string "1". Any other value counts as off.
        return shop_flag.Equals("1");
    }

    internal bool HasNewVersion()
    {
        return is_update.Equals("1");
    }

    internal bool IsServerClosed()
    {
        return is_manage.Equals("1");
    }

    internal bool IsPushOn()
    {
        return push.Equals("1");
    }


    /// <summary>
    /// Stores push in the same "1" or "0" form that IsPushOn() compares against.
    /// </summary>
    public void SetPushState(bool _onOff){
        if(_onOff){
            push = "1";
        }else{
            push = "0";
        }
    }
}
