/*
 * A MonoBehaviour whose Start and Update are empty, so it does no work.
 */
using UnityEngine;

public class AnimDampFollowAlpha : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
