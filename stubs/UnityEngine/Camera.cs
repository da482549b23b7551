// Stand-in for the Unity engine (UnityEngine.Camera): orthographic or perspective projection between screen pixels and the world, looking along the transform's forward (+z turned by its rotation).
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        // Vertical field of view in degrees (perspective).
        public float fieldOfView { get; } = 60f;
        public float nearClipPlane { get; } = 0.3f;
        // Viewport rectangle in screen fractions.
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public Color backgroundColor { get; set; } = new Color(0.192156866f, 0.3019608f, 0.4745098f, 0f);

        // The enabled camera tagged "MainCamera" on an active object (the first created), or null.
        public static Camera main
        {
            get
            {
                foreach (Camera c in EngineHost.ActiveComponents<Camera>())
                    if (c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        // The viewport in pixels (the rect clamped to the screen).
        public Rect pixelRect
        {
            get
            {
                Rect r = rect;
                float x0 = Mathf.Clamp01(r.x), y0 = Mathf.Clamp01(r.y);
                float x1 = Mathf.Clamp01(r.x + r.width), y1 = Mathf.Clamp01(r.y + r.height);
                return new Rect(x0 * Screen.width, y0 * Screen.height, (x1 - x0) * Screen.width, (y1 - y0) * Screen.height);
            }
        }

        public float aspect
        {
            get
            {
                Rect p = pixelRect;
                return p.height > 0f ? p.width / p.height : 1f;
            }
        }

        // Half the view's width and height at depth z (camera space).
        void HalfExtents(float z, out float hx, out float hy)
        {
            if (orthographic) hy = orthographicSize;
            else hy = MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
            hx = hy * aspect;
        }

        // position.z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect p = pixelRect;
            float nx = p.width > 0f ? (position.x - p.x) / p.width * 2f - 1f : 0f;
            float ny = p.height > 0f ? (position.y - p.y) / p.height * 2f - 1f : 0f;
            float hx, hy;
            HalfExtents(position.z, out hx, out hy);
            Vector3 local = new Vector3(nx * hx, ny * hy, position.z);
            return transform.position + transform.rotation * local;
        }

        // The result's z is the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float hx, hy;
            HalfExtents(local.z, out hx, out hy);
            Rect p = pixelRect;
            float nx = local.x / hx, ny = local.y / hy;
            return new Vector3(p.x + (nx + 1f) * 0.5f * p.width, p.y + (ny + 1f) * 0.5f * p.height, local.z);
        }

        // A ray from the near plane through the screen point.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 start = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 dir = orthographic ? transform.rotation * Vector3.forward : start - transform.position;
            return new Ray(start, dir);
        }
    }
}
