/*
 * Spins the object about its local Z axis starting at rotationSpeed. It slows by deceleration
 * degrees per second each second until it holds at minRotationSpeed, and isRightRotation picks the
 * direction. It starts on enable when isAutoStart is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotationObject : MonoBehaviour
{
    public bool isAutoStart = true;
    public float rotationSpeed = 720f;
    public float deceleration = 360f;
    public float minRotationSpeed = 0;
    public bool isRightRotation = true;

    void OnEnable() {
        if (isAutoStart) {
            Play();
        }
    }

    public void Play() {
        // Stopping first keeps a single spin routine running, so a repeated Play restarts at full
        // speed.
        StopAllCoroutines();
        StartCoroutine(PlayRoutine());
    }

    IEnumerator PlayRoutine() {
        Transform _tn = transform;
        // Angles accumulate in a copy of the start Euler angles. For example, speed 720,
        // deceleration 360 and minimum 0 spin for two seconds, then stop.
        Vector3 _q = _tn.localRotation.eulerAngles;
        float _currentRotationSpeed = rotationSpeed;
        while (true) {
            if (isRightRotation)
            {
                _q.z += _currentRotationSpeed * Time.deltaTime;
            }
            else
            {
                _q.z -= _currentRotationSpeed * Time.deltaTime;
            }
            _tn.localRotation = Quaternion.Euler(_q);

            _currentRotationSpeed -= Time.deltaTime * deceleration;
            if (_currentRotationSpeed <= minRotationSpeed) {
                _currentRotationSpeed = minRotationSpeed;
            }

            yield return null;
        }
    }

    public void Stop() {
        StopAllCoroutines();
    }
}
