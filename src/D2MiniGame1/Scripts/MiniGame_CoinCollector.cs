/*
 * On any trigger contact, treats the other object as a coin: it plays the coin's sound, counts it,
 * destroys it and updates the counter UI.
 */
using UnityEngine;

public class MiniGame_CoinCollector : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D collision) {
        
        collision.gameObject.GetComponent<MiniGame_Coin>().PlayGetSound();
        MiniGame1.ins.minigameScore.PlusCatchCount(1);
        Destroy(collision.gameObject);
        UiMiniGameCoinGet.ins.EffectGet(MiniGame1.ins.minigameScore.catchCount);
    }

}
