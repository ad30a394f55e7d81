/*
 * Coin marker that plays its pickup sound when collected.
 */
using UnityEngine;

public class MiniGame_Coin : MonoBehaviour {
    public AudioClip clipCoinGet;
    public void PlayGetSound() {
        PSoundManager.ins.PlayOneShot(clipCoinGet);
    }
}
