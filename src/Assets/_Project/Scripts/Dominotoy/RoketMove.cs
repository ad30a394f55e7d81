/*
 * Play takes a completion callback, but its body is empty, so calling it does nothing.
 */
using UnityEngine;
using UnityEngine.Events;

public class RoketMove : MonoBehaviour
{
    public void Play( System.Action onFinished)
    {
    }
}
