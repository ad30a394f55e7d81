using UnityEngine;

[ExecuteInEditMode]
public class ToButton11 : MonoBehaviour
{
	void Awake()
	{
		var _ = gameObject.GetComponent<UIButtonScale>();
		if(_ == null)_ = gameObject.AddComponent<UIButtonScale>();
		_.duration = 0.05f;
		_.hover = Vector3.one;
		_.pressed = new Vector3(0.9f,0.9f,1f);

        NGUITools.AddWidgetCollider(gameObject);
		gameObject.AddComponent<PButtonSound>();

		if (gameObject.GetComponent<UIEventTrigger>() == null) {
			gameObject.AddComponent<UIEventTrigger>();
		}

		DestroyImmediate(this);
	}
}
