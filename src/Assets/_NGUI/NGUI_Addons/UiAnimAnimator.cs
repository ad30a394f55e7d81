/*
 * Empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class UiAnimAnimator : MonoBehaviour
{
	void Start () {
		
	}
	
	void Update () {
		
	}
}
