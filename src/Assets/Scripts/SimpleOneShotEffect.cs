/*
 * Spawns a copy of an effect prefab at a rotation and a position shifted along z by an offset,
 * then destroys the copy after mDuration seconds.
 */
using System.Collections;
using UnityEngine;

public class SimpleOneShotEffect : MonoBehaviour {
    ParticleSystem mParticleSystem;
    public float mDuration;
    internal void Play(Vector3 _pos, Quaternion _rot) {
        gameObject.SetActive(true);
        transform.position = _pos;
        transform.rotation = _rot;
        StartCoroutine(DestroyRoutine());
    }

    IEnumerator DestroyRoutine() {
        yield return new WaitForSeconds(mDuration);
        Destroy(gameObject);
    }

    internal static void InstancePlay(GameObject _res, Vector3 _pos, float _offsetZ, Quaternion _rot) {
        _pos.z += _offsetZ;
        // The prefab must carry a SimpleOneShotEffect component, or GetComponent returns null and
        // Play cannot run.
        var clone = Instantiate(_res).GetComponent<SimpleOneShotEffect>();
        clone.Play(_pos, _rot);
    }
}
