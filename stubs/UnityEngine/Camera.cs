// Stands in for the Unity engine: Camera. Draws nothing; projects points as a perspective camera
// does (looks along +Z of its transform, screen y up, origin bottom left of its pixelRect).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float depth;
        public int cullingMask = -1;
        // Viewport rect, normalised to the screen; pixelRect follows the screen size.
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        // The first enabled camera tagged "MainCamera" in the scene.
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.tag == "MainCamera") return c;
                return null;
            }
        }

        public static void SetupCurrent(Camera cur)
        {
        }

        public Rect pixelRect
        {
            get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
            set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        }

        public float aspect
        {
            get
            {
                Rect r = pixelRect;
                return r.width / r.height;
            }
        }

        float TanHalfFov { get { return MathF.Tan(fieldOfView * 0.5f * MathF.PI / 180f); } }

        // x, y in pixels; z = distance in front of the camera along its forward.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Rect r = pixelRect;
            float tan = TanHalfFov;
            float x = local.x / (local.z * tan * aspect);
            float y = local.y / (local.z * tan);
            return new Vector3(r.x + (x + 1f) * 0.5f * r.width, r.y + (y + 1f) * 0.5f * r.height, local.z);
        }

        // From the near plane through the screen point (pixels); direction normalised.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Rect r = pixelRect;
            float tan = TanHalfFov;
            Vector3 local = new Vector3(((position.x - r.x) / r.width * 2f - 1f) * tan * aspect, ((position.y - r.y) / r.height * 2f - 1f) * tan, 1f);
            Quaternion rotation = transform.rotation;
            return new Ray(transform.position + rotation * (local * nearClipPlane), (rotation * local).normalized);
        }
    }
}
