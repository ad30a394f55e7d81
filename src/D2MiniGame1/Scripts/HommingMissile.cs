/*
 * Steers an object in two phases toward a stored target. First it flies along its own up axis
 * while slowing and turning toward the target. Then it homes straight in, speeding up until it
 * arrives, and calls the finish callback. SetTarget must be called before Play, since Update reads
 * the target every frame.
 */
using System;
using UnityEngine;

public class HommingMissile : MonoBehaviour {
    public float upPower = 20;
    public float breakPower = 10;
    public float rotatePower = 45;
    public float dashPower = 80;

    int step;
    float currentMovePower;

    Action mOnFinish;

    Vector3 mTarget;

    private void Awake() {
        this.enabled = false;
    }

    private void Update() {
        if(step == 1) {//위로 간다.
            transform.position += transform.up * currentMovePower * Time.deltaTime;
            Vector2 dir = mTarget - transform.position;
            dir.Normalize();
            float angle = PUtil.Angle2D(dir);

            transform.rotation = Quaternion.RotateTowards(transform.rotation ,Quaternion.Euler(0,0, angle), rotatePower * Time.deltaTime);
            currentMovePower = Mathf.MoveTowards(currentMovePower, 1f, Time.deltaTime * breakPower);
            // A dot product above 0.95 means the heading is within about 18 degrees of the target
            // direction, and only then does the straight dash begin.
            if(Vector3.Dot(transform.up, dir) > 0.95f) {
                step = 2;
            }
        } else if(step == 2) {
            transform.position = Vector3.MoveTowards(transform.position, mTarget, currentMovePower * Time.deltaTime);
            Vector2 dir = mTarget - transform.position;
            dir.Normalize();
            float angle = PUtil.Angle2D(dir);

            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(0, 0, angle), rotatePower * Time.deltaTime);
            currentMovePower = Mathf.MoveTowards(currentMovePower, dashPower, Time.deltaTime * dashPower);

            // Exact equality holds because MoveTowards lands exactly on the target once the step
            // covers the remaining distance. Disabling first means the callback fires only once.
            if (this.transform.position == mTarget) {
                step = 3;
                this.enabled = false;
                mOnFinish();
            }
        }
    }

    internal void Play(Action _onFinish) {
        mOnFinish = _onFinish;
        step = 1;
        currentMovePower = upPower;
        this.enabled = true;
    }

    internal void SetTarget(Vector3 _targetPos) {
        mTarget = _targetPos;
    }
}
