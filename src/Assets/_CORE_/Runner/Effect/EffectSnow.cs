/*
 * Singleton that sets the start color of each of two snow particle systems separately.
 */
using UnityEngine;

public class EffectSnow : MonoBehaviour
{
    public static EffectSnow ins { get; private set; }

    public ParticleSystem mParticleSystem1;
    public ParticleSystem mParticleSystem2;

    // Use this for initialization
    void Awake()
    {
        ins = this;
    }

    void OnDestroy()
    {
        // Clears the static only if it still points here, so a newer instance stays registered.
        if (ins == this)
        {
            ins = null;
        }
    }

    internal void SetSnowColor_1(Color color)
    {
        var main = mParticleSystem1.main;
        main.startColor = color;
    }

    internal void SetSnowColor_2(Color color)
    {
        var main = mParticleSystem2.main;
        main.startColor = color;
    }
}
