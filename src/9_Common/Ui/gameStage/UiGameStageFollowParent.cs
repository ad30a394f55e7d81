/*
 * Each frame eases this transform toward parent's position plus the world offset measured in
 * Awake, using SmoothDamp with a 0.03-second smoothing time, so the object trails its parent.
 */
using UnityEngine;

public class UiGameStageFollowParent : MonoBehaviour
{
	public Transform parent;
	/// <summary>
	/// This field hides the inherited Component.transform; Awake fills it with base.transform.
	/// </summary>
	public Transform transform;
    private Vector3 mInterval;
    private float speed;

    private void Awake()
    {
        transform = base.transform;
        // The offset is measured in world space once and never updated.
        mInterval = transform.position - parent.position;
        speed = mInterval.magnitude * 100f;
        speed = 0.03f;
    }

    /// <summary>
    /// SmoothDamp updates this velocity each frame, so it must persist between calls.
    /// </summary>
    private Vector3 mMoveVelocity;
    private void Update()
    {
        transform.position = Vector3.SmoothDamp(transform.position
                                                , parent.position + mInterval
                                                , ref mMoveVelocity
                                                , speed);
    }
}
