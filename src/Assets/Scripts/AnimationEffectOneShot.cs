/*
 * Spawns a copy of res at target's position, on call or automatically on each enable when
 * isEnableShot is set.
 */
using UnityEngine;

public class AnimationEffectOneShot : MonoBehaviour {
    public GameObject    res;
    public Transform    target;
    public bool isEnableShot;

    void OnEnable() {
        if(isEnableShot)
            EffectOneShot(); 
    }

    public void EffectOneShot() {
        var clone = Instantiate(res);
        clone.transform.position = target.position;
    }
}
