/*
 * Accelerates this object from rest toward a world-space target, with speed growing each frame. On
 * arrival it disables itself and invokes the optional callback.
 */
using System;
using UnityEngine;

public class VelocityMove : MonoBehaviour {
    Transform tn;
    Vector3 mTarget;

    public float speed = 9.8f;
    float mVelocity;

    Action mOnFinish;

    private void Awake() {
        tn = transform;
        this.enabled = false;
    }

    public void Move(Vector3 _target, Action _onFinish) {
        mOnFinish = _onFinish;
        mTarget = _target;
        // Resetting the speed to zero makes every Move start from rest.
        mVelocity = 0;
        this.enabled = true;
    }

    private void Update() {
        mVelocity += speed * Time.deltaTime;
        tn.position = Vector3.MoveTowards(tn.position, mTarget, mVelocity * Time.deltaTime);
        if(tn.position == mTarget) {
            this.enabled = false;
            mOnFinish?.Invoke();
        }
    }
}
