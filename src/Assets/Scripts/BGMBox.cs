/*
 * Holds one scene-wide instance that picks the background music for a chapter. LoadBgm loads that
 * chapter's clip only if the local player owns the matching skin item, and caches it by chapter
 * number. PlayFadeIn then hands the cached clip to the sound manager, or clears the music when no
 * clip is loaded. Call LoadBgm before PlayFadeIn so the right chapter's clip is the one faded in.
 */
using UnityEngine;

public class BGMBox : MonoBehaviour {
    public static BGMBox ins { get; private set; }
    public AudioClip mLastPlayedBGM;
    private int mLoadedLastChapter = -1;

    private void Awake() {
        ins = this;
    }

    private void OnDestroy() {
        if (ins == this)
            ins = null;
    }

    public void LoadBgm(int _chapter) {
        if (HasBGMSkin(_chapter)) {
            // The same chapter is already loaded, so the clip is not loaded a second time.
            if (mLoadedLastChapter == _chapter)
                return;

            mLoadedLastChapter = _chapter;
            // The chapter is written as two digits, so chapter 3 loads audio_bgm/bgm03.
            mLastPlayedBGM = Resources.Load<AudioClip>("audio_bgm/bgm" + _chapter.ToString("00"));
        }
        else {
            // Resetting to -1 makes the next owned chapter load again, even if it was the last one
            // loaded.
            mLoadedLastChapter = -1;
            mLastPlayedBGM = null;
        }
    }

    private bool HasBGMSkin(int _chapter) {
        int code = ChapterToSkinCode(_chapter);
        return LocalPlayer.ins.inven_item2.HasItem(code);
    }

    /// <summary>
    /// Chapters 1 to 10 map to item codes 4 to 13 (chapter plus 3); any other chapter gives 0.
    /// </summary>
    private int ChapterToSkinCode(int _chapter) {
        switch (_chapter) {
            case (1):
                return 4;
            case (2):
                return 5;
            case (3):
                return 6;
            case (4):
                return 7;
            case (5):
                return 8;
            case (6):
                return 9;
            case (7):
                return 10;
            case (8):
                return 11;
            case (9):
                return 12;
            case (10):
                return 13;
            default:
                return 0;

        }
    }

    public void PlayFadeIn() {
        if (mLastPlayedBGM != null)
            PSoundManager.ins.BGM_FadeIn(mLastPlayedBGM);
        else
            PSoundManager.ins.SetBgmNull();
    }
}
