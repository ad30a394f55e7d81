// Stand-in for Unity's renderers and animation: Renderer, SpriteRenderer, TrailRenderer, Animator,
// AnimatorStateInfo, Gizmos. plain: holds the values set on it, does nothing else (nothing is drawn or animated).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
        public Vector2 size = Vector2.one;
    }

    public class TrailRenderer : Renderer
    {
        public void Clear() { }
    }

    public struct AnimatorStateInfo
    {
        internal string m_name;
        /// <summary>A plain approximation: the current state is the one named as the last trigger set.</summary>
        public bool IsName(string _name) { return _name != null && _name == m_name; }
    }

    public class Animator : Behaviour
    {
        List<string> m_trueBools = new List<string>();   // a list, which Instantiate copies
        RuntimeAnimatorController m_controller;
        public float speed = 1f;
        /// <summary>The last trigger set (null if none).</summary>
        public string lastTrigger;

        /// <summary>The controller set on it; a blank one (no clips) if none was.</summary>
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { if (m_controller == null) m_controller = new RuntimeAnimatorController(); return m_controller; }
            set { m_controller = value; }
        }
        public void SetTrigger(string _name) { lastTrigger = _name; }
        public void SetBool(string _name, bool value) { m_trueBools.Remove(_name); if (value) m_trueBools.Add(_name); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { m_name = lastTrigger }; }
    }

    // Editor-only drawing (OnDrawGizmos): draws nothing.
    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawIcon(Vector3 center, string iconName) { }
    }
}
