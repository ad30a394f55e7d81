/*
 * Snaps this object to a given transform's position, with z forced to zero.
 */
using UnityEngine;

public class MiniGameCam : MonoBehaviour {
    Transform myTn;

    //초기화 함수.
    private void Awake() {
        myTn = transform;
    }

    internal void SetPos(Transform tn) {
        Vector3 pos = tn.position;
        pos.z = 0;
        this.myTn.position = pos;
    }
}
