/*
 * Shows a reusable effect object for v seconds and then hides it instead of destroying it;
 * Initlize starts it hidden.
 */
using System.Collections;
using UnityEngine;

public class SimpleEffect : MonoBehaviour {
    internal void PlayAndInActive(float v, Vector3 pos) {
        transform.position = pos;
        PlayAndInActive(v);
    }

    internal void PlayAndInActive(float v) {
        gameObject.SetActive(true);
        // Restarting cancels any pending hide, so a replay gets the full duration v.
        StopAllCoroutines();
        StartCoroutine(PlayAndInActiveRoutine(v));
    }
    IEnumerator PlayAndInActiveRoutine(float v) {
        yield return new WaitForSeconds(v);
        gameObject.SetActive(false);
    }

    internal void Initlize() {
        gameObject.SetActive(false);
    }
}
