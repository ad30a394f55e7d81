/*
 * Abstract base for starters that are set up with an owner and then played.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public abstract class DominoStarter : MonoBehaviour
{
    public abstract void Play();
    public abstract void Initlize(PlayerType onwer);
}
