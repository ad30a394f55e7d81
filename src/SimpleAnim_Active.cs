/*
 * Whenever this component is enabled, sets target active or inactive according to inActive.
 */
using UnityEngine;
using DG.Tweening;

public class SimpleAnim_Active : MonoBehaviour {
	public GameObject target;
	public bool inActive = true;

	void OnEnable() {
		target.SetActive(inActive);
	}
}
