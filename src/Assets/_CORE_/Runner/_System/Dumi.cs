/*
 * Removes its own GameObject immediately on Awake, as soon as it loads.
 */
using UnityEngine;

public class Dumi : MonoBehaviour
{
    void Awake()
    {
        DestroyImmediate(gameObject);
    }
}
