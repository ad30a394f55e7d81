/*
 * Base for UI animation parts that report their duration through GetLength.
 */
using UnityEngine;

public abstract class XAnimBase : MonoBehaviour
{
    public abstract float GetLength();
}
