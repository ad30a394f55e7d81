/*
 * Spins this object about Z at Play's degrees per second each frame; idle from Awake until Play,
 * halted again by Stop.
 */
using UnityEngine;

public class AnimRotate : MonoBehaviour
{
    Transform myTn;
    float rotationSpeed;
    void Awake() {
        myTn = transform;
        enabled = false;
    }

    internal void Play(float v) {
        rotationSpeed = v;
        enabled = true;
    }

    void Update() {
        myTn.Rotate(0, 0, rotationSpeed * Time.deltaTime);
    }

    internal void Stop() {
        enabled = false;
    }
}
