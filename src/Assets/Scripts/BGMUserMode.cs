using UnityEngine;

// 유저맵 모드의 배경음 (스테이지 모드는 BGMBox): 챕터 배경음 중 하나를 무작위로 고릅니다.
public class BGMUserMode : MonoBehaviour {
    public AudioClip mLastPlayedBGM;

    public void LoadBGM_Random() {
        int _chapter = Random.Range(GameSetting.FISRT_CHAPTER, GameSetting.MAX_CHAPTER + 1);
        mLastPlayedBGM = Resources.Load<AudioClip>("audio_bgm/bgm" + _chapter.ToString("00"));
    }

    public void PlayFadeIn() {
        if (mLastPlayedBGM != null)
            PSoundManager.ins.BGM_FadeIn(mLastPlayedBGM);
        else
            PSoundManager.ins.SetBgmNull();
    }
}
