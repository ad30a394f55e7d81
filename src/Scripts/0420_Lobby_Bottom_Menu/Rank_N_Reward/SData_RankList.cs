using UnityEngine;


// 요청사항 : 제출한 결과 점수가 저장을 안한 유저라면 최초 저장(초과유저 인원에 걸리지 않는다면), cmd202 cmd005를 1번씩 호출


/*
 * 
    cmd = "cmd202"
    user_code : 유저 코드
    nick_name = 유저 닉네임
    report_num = 보고서 숫자
    # 선택한 모드 ( 1 : 아케이드, 2 : 시간제 , 3 : 무한맵)
    type = 모드 정보
    char_code = 선택한 캐릭터
    rank = 순위 정보값
    
 * 
 */

[System.Serializable]
public class SData_RankList {
    public string cmd = "cmd202";
    public string type = "1";
    public string user_code = "-1";

    public string nick_name = "";
    public string char_code = "";  // rank가 서버 -> 클라 갔다가 0 리턴되는 이슈랑 관련 있을 수도 있을거 같긴 해서 일단 이대로 둡니다

    public void SetInfo( string _mode){

      
        // _mode is stored exactly as passed. No login_key is sent with this request.
        this.type = _mode;
        this.user_code = NetManager.last_rdata_login.user_code;
        this.nick_name = LocalPlayer.ins.nickName;
        // char_code is selectedCharacter converted with ToString().
        this.char_code = LocalPlayer.ins.selectedCharacter.ToString();
        

    }
}
