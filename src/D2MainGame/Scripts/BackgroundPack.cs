/*
 * Holds the game background as a GameObject built from a background number. A static reference
 * points to the latest instance and is cleared when that instance is destroyed or killed.
 */
using UnityEngine;

/// <summary>
/// 게임 배경 (MiniGameBackground 의 짝): 챕터나 유저맵의 배경 번호로 BackgroundPack_NN 을 만들어 듭니다.
/// </summary>
public class BackgroundPack : MonoBehaviour {
    public static BackgroundPack ins { get; private set; }

    private void Awake() {
        ins = this;
    }

    private void OnDestroy() {
        if (ins == this) {
            ins = null;
        }
    }

    internal static void Setting(int _id) {
        // AddComponent runs Awake at once, so ins is set before the pack's contents are
        // instantiated under it.
        BackgroundPack pack = new GameObject("BackgroundPack").AddComponent<BackgroundPack>();
        GameResources.InstantiateBackgroundPack(_id, pack.transform);
    }

    internal void Show() {
        gameObject.SetActive(true);
    }

    internal void Hide() {
        gameObject.SetActive(false);
    }

    internal void Kill() {
        if (ins == this) {
            ins = null;
        }
        Destroy(gameObject);
    }
}
