/*
 * Start and Update are both empty, so this component does nothing at runtime.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
    }
}
