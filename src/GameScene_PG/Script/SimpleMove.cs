/*
 * Eases the local position toward endLocalPos with SmoothDamp each frame and disables itself once
 * it lands exactly there.
 */
using UnityEngine;

public class SimpleMove : MonoBehaviour {
    public Vector3 endLocalPos;
    public float moveDamp = 1f;

    Transform myTn;
    Vector3 mVelocity;

    public void Start() {
        myTn = transform;
    }


    void Update() {
        myTn.localPosition = Vector3.SmoothDamp(myTn.localPosition, endLocalPos, ref mVelocity, moveDamp);
        if (endLocalPos == myTn.localPosition) {
            enabled = false;
        }
    }
}
