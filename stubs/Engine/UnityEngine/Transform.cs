// Stand-in for Unity's Transform: the hierarchy, local and world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a parent link and an ordered child list for each transform and stores only local
    /// position, rotation and scale; world values are worked out by walking up the parents on each
    /// read, and converted back to local values on each write.
    /// </summary>
    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition, m_localScale = Vector3.one;
        internal Quaternion m_localRotation = Quaternion.identity;

        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int i) { return m_children[i]; }
        public void SetSiblingIndex(int i)
        {
            // With no parent this stub leaves the order unchanged, unlike Unity, which reorders
            // root objects within the scene.
            if (m_parent == null) return;
            m_parent.m_children.Remove(this);
            m_parent.m_children.Insert(Mathf.Clamp(i, 0, m_parent.m_children.Count), this);
        }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            // Nothing here stops a transform from becoming a child of its own descendant, which
            // Unity refuses.
            if (p == m_parent) return;
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            bool wasActive = m_gameObject.activeInHierarchy;
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = p;
            if (p != null) p.m_children.Add(this);
            if (worldPositionStays)
            {
                Quaternion pr = p == null ? Quaternion.identity : p.rotation;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                m_localRotation = Quaternion.Inverse(pr) * wr;
                m_localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
                position = wp;
            }
            if (m_gameObject.m_isAsset) return;
            bool nowActive = m_gameObject.activeInHierarchy;
            if (wasActive && !nowActive) Messages.Deactivate(m_gameObject);
            if (!wasActive && nowActive) Messages.Activate(m_gameObject);
        }
        static float Div(float a, float b) { return b == 0f ? a : a / b; }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform f = null;
                foreach (Transform c in t.m_children) if (c.m_gameObject.name == part) { f = c; break; }
                if (f == null) return null;
                t = f;
            }
            return t;
        }

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 lossyScale { get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }

        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
        }
        public Matrix4x4 worldToLocalMatrix
        {
            get
            {
                Vector3 s = lossyScale; Quaternion ir = Quaternion.Inverse(rotation);
                return Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Div(1, s.x), Div(1, s.y), Div(1, s.z)))
                    * Matrix4x4.TRS(Vector3.zero, ir, Vector3.one) * Matrix4x4.TRS(-position, Quaternion.identity, Vector3.one);
            }
        }
        public void Rotate(float x, float y, float z) { m_localRotation = m_localRotation * Quaternion.Euler(x, y, z); }
        public void Rotate(Vector3 e) { Rotate(e.x, e.y, e.z); }
    }
}
