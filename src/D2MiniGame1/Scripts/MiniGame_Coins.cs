/*
 * Lazily creates one coin container under the mini game and fills it with coins in one of three
 * randomly chosen layouts. While placing them, it tracks the highest, lowest and farthest coin
 * positions. MiniGame1 reads the farthest position to set where the camera stops and the round
 * ends. Kill destroys the container along with all its coins.
 */
using System;
using UnityEngine;

public class MiniGame_Coins : MonoBehaviour {
public static MiniGame_Coins ins { get; private set; }

    public GameObject resCoin;

    /// <summary>
    /// These start at zero, so the top never drops below 0, the bottom never rises above 0, and the
    /// last x is at least 0.
    /// </summary>
    Vector3 coinTopPosition;
    Vector3 coinBottomPosition;
    Vector3 coinLastPosition;
    //초기화 함수.

    internal static void Ready() {
        if (ins != null) { return; }
        GameObject temp = PUtil.InstanceGameObject("MiniGame/MiniGame_Coins", MiniGame1.ins.transform);
        ins = temp.GetComponent<MiniGame_Coins>();
    }

    private void OnDestroy() {
        if (ins == this){
            ins = null;
        }
    }

    internal void InitlizeCoins() {
        switch (UnityEngine.Random.Range(0, 3)) {
            case 0:
                InitlizeCoins_0();
                break;
            case 1:
                InitlizeCoins_1();
                break;
            case 2:
                InitlizeCoins_2();
                break;
        }
    }

    void InitlizeCoins_1() {
        float x = 1;
        float y = 3.8f;
        float z = 0;
        for (int i = 0; i < Const.MINIGAME_PLACE_COIN_PATTERN_01; i++) {

            // Each pattern prefab is spawned only to read its child offsets. Coins are copied at
            // those offsets shifted by (x, y), then the prefab is destroyed.
            TranformHolder holder = PUtil.InstanceGameObject("MiniGame/MiniGame_Coin_Pattern_01", MiniGame1.ins.transform).GetComponent<TranformHolder>();

            var plusPos = new Vector3(x, y, z);
            for (int j = 0; j < holder.allTransform.Length; j++) {
                GameObject temp = Instantiate(resCoin, transform);
                temp.transform.localPosition = holder.allTransform[j].localPosition + plusPos;
                CatchTopOrBottom(temp.transform.localPosition);
            }
            Destroy(holder.gameObject);
            // Each pattern sits 20 units further right, alternating between y = 3.8 and y = -3.8.
            x += 20;
            y *= -1f;
        }
    }

    void InitlizeCoins_2() {
        float x = 0;
        float xPlus = 0.1f;
        float positiveNegative = 4.6f;
        for (int i = 0; i < Const.MINIGAME_PLACE_COIN; i++) {
            Vector3 pos = new Vector3();
            // With x stepping by 0.1, coins are 1.18 units apart, each at a random height in
            // [-4.6, 4.6].
            pos.x = x * 11.8f;
            pos.y = UnityEngine.Random.Range(-positiveNegative, positiveNegative);
            pos.z = 0;
            GameObject temp = Instantiate(resCoin, transform);
            temp.transform.localPosition = pos;
            CatchTopOrBottom(pos);
            x += xPlus;
        }
    }

    void InitlizeCoins_0() {
        float x = 0;
        float xPlus = 0.1f;
        float positiveNegative = 4.6f;
        for (int i = 0; i < Const.MINIGAME_PLACE_COIN; i++) {
            // Heights follow a sine wave of amplitude 4.6; for example, x = 0.8 gives sin(1.6) *
            // 4.6 ≈ 4.6.
            double xSin = Math.Sin(x * 2) * positiveNegative;
            Vector3 pos = new Vector3();
            pos.x = x * 11.8f;
            pos.y = (float)xSin;
            pos.z = 0;
            GameObject temp = Instantiate(resCoin, transform);
            temp.transform.localPosition = pos;
            CatchTopOrBottom(pos);
            x += xPlus;
        }
    }

    void CatchTopOrBottom(Vector3 pos) {
        if (pos.y > coinTopPosition.y) {
            coinTopPosition = pos;
        }

        if (pos.y < coinBottomPosition.y) {
            coinBottomPosition = pos;
        }

        if (pos.x > coinLastPosition.x) {
            coinLastPosition = pos;
        }
    }

    public Vector3 GetLastCoinLocalPosition() {
        return coinLastPosition;
    }

    public Vector3 GetBestTopCoinLocalPosition() {
        return coinTopPosition;
    }

    public Vector3 GetBestBottomCoinLocalPosition() {
        return coinBottomPosition;
    }

    internal void Kill() {
        Destroy(gameObject);
    }
}
