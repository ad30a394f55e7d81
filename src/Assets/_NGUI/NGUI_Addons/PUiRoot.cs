/*
 * Static access to the UI root and its cached Transform, set in Awake and cleared when this
 * instance is destroyed.
 */
using UnityEngine;

public class PUiRoot : MonoBehaviour
{
    public static PUiRoot Ins { get; private set; }
	public Transform anchorTop;
	public Transform anchorBottom;
    void Awake() {
        Ins = this;
        Transform = transform;
    }

    void OnDestroy() {
        if (Ins == this) {
            Ins = null;
        }
    }

    public Transform Transform { get; private set; }
}
