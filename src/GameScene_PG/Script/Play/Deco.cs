using UnityEngine;

/// <summary>
/// 맵 프리팹 안의 장식 자리: 게임 시작 때 Effect/ 아래의 장식(decoName)을 그 자리에 만듭니다.
/// </summary>
public class Deco : MonoBehaviour {
    public string decoName;

    GameObject mDeco;

    public void GenerateResources() {
        if (mDeco != null || string.IsNullOrEmpty(decoName)) {
            return;
        }
        mDeco = GameResources.InstantiateEffect(decoName, transform);
        mDeco.transform.localPosition = Vector3.zero;
    }
}
