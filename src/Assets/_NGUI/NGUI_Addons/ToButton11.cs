/*
 * On Awake, in play mode or the editor, sets UIButtonScale to shrink to 0.9 on press. It then adds
 * a widget collider, PButtonSound and a missing UIEventTrigger, and destroys itself.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ToButton11 : MonoBehaviour
{
	void Awake()
	{
		var buttonScale = gameObject.GetComponent<UIButtonScale>();
		if(buttonScale == null)buttonScale = gameObject.AddComponent<UIButtonScale>();
		buttonScale.duration = 0.05f;
		buttonScale.hover = Vector3.one;
		buttonScale.pressed = new Vector3(0.9f,0.9f,1f);

        NGUITools.AddWidgetCollider(gameObject);
		gameObject.AddComponent<PButtonSound>();

		if (gameObject.GetComponent<UIEventTrigger>() == null) {
			gameObject.AddComponent<UIEventTrigger>();
		}

		DestroyImmediate(this);
	}
}
