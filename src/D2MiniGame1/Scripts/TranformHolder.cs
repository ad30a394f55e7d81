/*
 * Holds transforms whose local positions serve as coin offsets.
 */
using UnityEngine;

public class TranformHolder :MonoBehaviour {
    public Transform[] allTransform;
}
