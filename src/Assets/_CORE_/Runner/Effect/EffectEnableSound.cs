/*
 * Plays clipSound once through the sound manager each time the object becomes enabled.
 */
using UnityEngine;

public class EffectEnableSound : MonoBehaviour
{
    public AudioClip clipSound;

    void OnEnable()
    {
        PSoundManager.ins.PlayOneShot(clipSound);
    }
}
