/*
 * Keeps one scene-wide instance. Show spawns a background pack as its child if none is held, and
 * Hide destroys that pack. MiniGame1 calls Show on entering a round and Hide on leaving it.
 */
using UnityEngine;

public class MiniGameBackground : MonoBehaviour {
    public static MiniGameBackground ins { get; private set; }

    GameObject holdBackground;

    private void Awake() {
        ins = this;
    }

    private void OnDestroy() {
        if (ins == this) {
            ins = null;
        }
    }

    internal void Show() {
        if(holdBackground == null) {
            holdBackground = GameResources.InstantiateBackgroundPack(999, transform);
        }
    }

    internal void Hide() {
        if(holdBackground != null) {
            Destroy(holdBackground);
        }
    }
}
