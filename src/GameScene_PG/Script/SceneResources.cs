/*
 * Scene-wide singleton that instantiates effect prefabs from Resources under Effect/. Each loaded
 * prefab is cached by name, so later requests skip Resources.Load.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneResources : MonoBehaviour
{
    public static SceneResources ins {
        get;private set;
    }

    Dictionary<string, GameObject> mDicRes = new Dictionary<string, GameObject>();

    void Awake() {
        ins = this;
    }
    void OnDestroy() {
        // Clears the static only if it still points here, so a newer instance is left in place.
        if (ins == this) {
            ins = null;
        }
    }


    internal GameObject GetEffect_Instance(string _name, Transform _root) {
        if (!mDicRes.ContainsKey(_name)) {
            string str = "Effect/" + _name;
            var go = Resources.Load<GameObject>(str);
            mDicRes.Add(_name, go);
        }
        return GameObject.Instantiate(mDicRes[_name], _root);
    }
}
