// Stand-in for Unity's 2D (and 3D) physics components: Collider2D, BoxCollider2D, Collider, Rigidbody2D,
// HingeJoint2D, and Physics2D.OverlapArea. plain: holds the values set on it, does nothing else
// (no simulation; OverlapArea is a plain approximation over the colliders' positions and boxes), but for
// Unity's trigger message: after each physics step a trigger contact sends OnTriggerEnter2D once.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;

        /// <summary>Whether the collider's area (its position plus offset, and a box's size) meets the rectangle.</summary>
        internal virtual bool Overlaps(Vector2 min, Vector2 max)
        {
            Vector2 c = Center();
            return c.x >= min.x && c.x <= max.x && c.y >= min.y && c.y <= max.y;
        }
        /// <summary>The collider's area as a rectangle (a box's size; a point for the others).</summary>
        internal virtual void Area(out Vector2 min, out Vector2 max) { min = max = Center(); }
        internal Vector2 Center()
        {
            Vector3 s = transform.lossyScale;
            return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override bool Overlaps(Vector2 min, Vector2 max)
        {
            Vector2 c = Center();
            Vector3 s = transform.lossyScale;
            float hx = Mathf.Abs(size.x * s.x) / 2f, hy = Mathf.Abs(size.y * s.y) / 2f;
            return c.x + hx >= min.x && c.x - hx <= max.x && c.y + hy >= min.y && c.y - hy <= max.y;
        }
        internal override void Area(out Vector2 min, out Vector2 max)
        {
            Vector2 c = Center();
            Vector3 s = transform.lossyScale;
            Vector2 h = new Vector2(Mathf.Abs(size.x * s.x) / 2f, Mathf.Abs(size.y * s.y) / 2f);
            min = c - h; max = c + h;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    // No simulation: the body's rotation is its transform's, so MoveRotation turns the object at once.
    public class Rigidbody2D : Component
    {
        public bool freezeRotation;
        public bool simulated = true;
        /// <summary>Degrees about z (the transform's).</summary>
        public float rotation
        {
            get { return transform.eulerAngles.z; }
            set { transform.rotation = Quaternion.Euler(0f, 0f, value); }
        }
        /// <summary>Turns the body to the angle at once, when it is simulated.</summary>
        public void MoveRotation(float angle) { if (simulated) rotation = angle; }
    }

    public class HingeJoint2D : Behaviour { }

    public static class Physics2D
    {
        /// <summary>The first enabled collider of an active object in the layer mask whose area meets the rectangle
        /// between the two corners (a plain approximation: boxes by their size, other colliders by their position).</summary>
        public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask)
        {
            Vector2 min = new Vector2(Mathf.Min(pointA.x, pointB.x), Mathf.Min(pointA.y, pointB.y));
            Vector2 max = new Vector2(Mathf.Max(pointA.x, pointB.x), Mathf.Max(pointA.y, pointB.y));
            foreach (GameObject go in GameObject.s_all.ToArray())
            {
                if (go.m_destroyed || go.m_isAsset || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Collider2D c in go.GetComponents<Collider2D>())
                    if (c.enabled && c.Overlaps(min, max)) return c;
            }
            return null;
        }

        static HashSet<(Collider2D, Collider2D)> s_contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Unity's trigger message without a simulation (run after each physics step): a collider of an object with a
        /// Rigidbody2D (on it or a parent) that comes to meet another collider, one of the two a trigger, sends
        /// OnTriggerEnter2D(other) to the scripts of both objects, once a contact.</summary>
        internal static void SendTriggerEnter()
        {
            List<Collider2D> all = GameObject.s_all.Where(go => !go.m_destroyed && !go.m_isAsset && go.activeInHierarchy)
                .SelectMany(go => go.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D a in all.Where(c => c.GetComponentInParent<Rigidbody2D>() != null))
                foreach (Collider2D b in all)
                {
                    Vector2 min, max;
                    b.Area(out min, out max);
                    if (b == a || !(a.isTrigger || b.isTrigger) || now.Contains((b, a)) || !a.Overlaps(min, max)) continue;
                    now.Add((a, b));
                    if (s_contacts.Contains((a, b)) || s_contacts.Contains((b, a))) continue;
                    Send(a, b);
                    Send(b, a);
                }
            s_contacts = now;
        }

        static void Send(Collider2D to, Collider2D other)
        {
            foreach (MonoBehaviour mb in to.GetComponents<MonoBehaviour>())
            {
                MethodInfo mi = mb.GetType().GetMethod("OnTriggerEnter2D", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(Collider2D) }, null);
                if (mi == null || !mb.enabled || mb.m_destroyed) continue;
                try { mi.Invoke(mb, new object[] { other }); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }
    }
}
