/*
 * Sizes an orthographic camera so the base 1280x720 view stays fully visible. Screens at least as
 * wide as the base keep the base size, and narrower screens enlarge it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PCameraScissor : MonoBehaviour {
    public Camera cam;
    public float basedRate;
    public float basedWidth = 1280;
    public float basedHeight = 720;
    public float basedOrthographicSize = 5;
    public float sizeX { get { return cam.orthographicSize * ((float)Screen.width / Screen.height); } }


    private void Awake() {
        cam = GetComponent<Camera>();
        AdjustSize();
    }

    void CalculateBasedRate() {
        basedRate = basedWidth / basedHeight;
    }

    public void AdjustSize() {
        CalculateBasedRate();

        float w = Screen.width;
        float h = Screen.height;
        var r = w / h;
        if(r >= basedRate) {
            cam.orthographicSize = basedOrthographicSize;
        }
        else {
            // On a 4:3 screen r is about 1.333 against a base rate of about 1.778, so size 5
            // becomes 5 × 1.778 / 1.333, about 6.67.
            cam.orthographicSize = basedOrthographicSize * basedRate / r;
        }
    }
}
