/*
 * Base component for map skin effects: a skin_code plus a Play and Stop contract.
 */
using UnityEngine;

public abstract class MapSkin_Base : MonoBehaviour
{
    public int skin_code = 1;
    public abstract void Play();
    public abstract void Stop();
}
