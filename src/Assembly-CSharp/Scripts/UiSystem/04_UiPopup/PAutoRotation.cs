/*
 * Each frame while enabled, spins the transform around local Z by speed degrees per second; Play
 * and Stop only toggle enabled, so stopping leaves the current angle in place.
 */
using UnityEngine;

public class PAutoRotation : MonoBehaviour
{
    float mAngleZ;
    Transform mTn;
    public float speed = -90;
    void Awake()
    {
        mTn = transform;
        mAngleZ = mTn.localRotation.eulerAngles.z;
    }

    void Update()
    {
        // Scaled by frame time, so with speed -90 a 0.5 s frame turns the transform by -45
        // degrees.
        mTn.Rotate(0, 0, Time.deltaTime * speed);
    }
    internal void Play()
    {
        this.enabled = true;
    }

    internal void Stop()
    {
        this.enabled = false;
    }

    internal void ResetRotation()
    {
        mTn.localRotation = Quaternion.identity;
    }
}
