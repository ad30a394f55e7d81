/*
 * Bobs the object along local Y as a sine of time, holding local X and Z at zero.
 */
using UnityEngine;

public class SimpleMoveUpDown : MonoBehaviour
{
    public float speed = 1;
    public float dist = 1;

    Transform catchedTransform;

	void Start () {
        catchedTransform = transform;
	}

	void Update () {
        this.catchedTransform.localPosition = new Vector3(0,
            Mathf.Sin(Time.time * speed) * dist, 0);
    }
}
