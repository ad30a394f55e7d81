/*
 * Turns its transform each frame to face the direction it moved since the previous frame, from
 * Play until Stop, using only the x and y of the movement.
 */
using UnityEngine;

public class RotationByMove : MonoBehaviour
{
    Transform mTn;

    bool m_isPlaying;

    Vector3 last;
    Vector3 cur;

    Vector2 dir;

    public void Play()
    {
        mTn = transform;

        last = mTn.position;
        cur = mTn.position;

        dir = Vector2.zero;

        m_isPlaying = true;
    }

    private void Update()
    {
        // Skipped while Time.timeScale is 0, so a paused game keeps the last rotation.
        if (m_isPlaying == false || Time.timeScale == 0)
        {
            return;
        }

        cur = mTn.position;

        dir = cur - last;
        
        mTn.rotation = Quaternion.Euler(0, 0, PUtil.Angle2D(dir));

        last = mTn.position;
    }

    public void Stop()
    {
        m_isPlaying = false;
    }
}
