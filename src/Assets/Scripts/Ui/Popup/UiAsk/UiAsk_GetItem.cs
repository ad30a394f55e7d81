/*
 * Empty component: its Start and Update do nothing.
 */
using UnityEngine;

public class UiAsk_GetItem : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
