/*
 * Draws a red editor sphere one unit along the object's up axis.
 */
using UnityEngine;

public class DominoTouchGuide : MonoBehaviour
{
	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.position + transform.up, 0.3f);
	}
}
