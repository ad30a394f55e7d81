// Stands in for NGUI's UICamera (event position and the OnPress/OnClick messages) and NGUITools.
using System;
using System.Reflection;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>Screen position of the last touch event.</summary>
    public static Vector2 lastEventPosition = Vector2.zero;

    /// <summary>A tap on the object, as NGUI sends it: OnPress(true), OnPress(false), then OnClick,
    /// each to every script on the object (private methods too); a message is skipped once the object is inactive.</summary>
    public static void Click(GameObject target)
    {
        Notify(target, "OnPress", true);
        Notify(target, "OnPress", false);
        Notify(target, "OnClick", null);
    }

    /// <summary>As Unity's SendMessage(name, arg, DontRequireReceiver) on an active object.</summary>
    public static void Notify(GameObject go, string funcName, object arg)
    {
        if (go == null || !go.activeInHierarchy) return;
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            if (mb == null) continue;
            MethodInfo mi = FindMethod(mb.GetType(), funcName, arg);
            if (mi == null) continue;
            try { mi.Invoke(mb, mi.GetParameters().Length == 0 ? null : new object[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }

    static MethodInfo FindMethod(Type t, string name, object arg)
    {
        for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name != name) continue;
                ParameterInfo[] p = m.GetParameters();
                if (p.Length == 0) return m;
                if (p.Length == 1 && (arg == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(arg))) return m;
            }
        return null;
    }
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
