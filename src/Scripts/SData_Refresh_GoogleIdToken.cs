using UnityEngine;

/*

    코드 : cmd003
    설명 : 구글 프레임워크를 통해 생성된 token 정보 갱신(푸시 id 정보를 갱신함)
    [PC -> 서버]				
    ?- user_code=유저코드
    ?- token= (pc의) token정보
    [서버 -> PC]
    답변만 하고 해줄 작업이 없음
*/


[System.Serializable()]
public class SData_Refresh_GoogleIdToken  {
    public string cmd = "cmd003";
    public string user_code = "";
    public string token_id = "";

    /// <summary>
    /// token_id is read from PFCM.tokenId at call time, so call this only after that token is
    /// available.
    /// </summary>
    public void SetInfo()
    {
        this.user_code = NetManager.last_rdata_login.user_code;
        this.token_id = PFCM.tokenId;
    }
}
