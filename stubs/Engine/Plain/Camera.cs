// Stand-in for Unity's Camera: an orthographic camera at its transform (position and rotation), looking along
// its forward, filling the Screen (Screen.width x Screen.height pixels). plain: holds the values set on it,
// does nothing else (nothing is rendered); the point conversions follow from those values.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int cullingMask = -1;

        float HalfHeight { get { return orthographicSize; } }
        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        /// <summary>Viewport (0..1, z = distance along forward) to world.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 local = new Vector3((v.x * 2f - 1f) * HalfWidth, (v.y * 2f - 1f) * HalfHeight, v.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            return new Vector3(local.x / HalfWidth / 2f + 0.5f, local.y / HalfHeight / 2f + 0.5f, local.z);
        }
        /// <summary>Screen pixels (z = distance along forward) to world.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 v = WorldToViewportPoint(w);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }
}
