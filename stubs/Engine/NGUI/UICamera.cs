// Stands in for NGUI's UICamera (the last event position) and NGUITools.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>Screen position of the last touch event.</summary>
    public static Vector2 lastEventPosition = Vector2.zero;
}

public static class NGUITools
{
    /// <summary>Real NGUI adds a BoxCollider sized to the widget; nothing is hit-tested here.</summary>
    public static void AddWidgetCollider(GameObject go) { }

    public static void SetChildLayer(Transform t, int layer)
    {
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            child.gameObject.layer = layer;
            SetChildLayer(child, layer);
        }
    }
}
