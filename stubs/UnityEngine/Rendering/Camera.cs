// Stand-in for the engine's Camera: nothing is rendered; it keeps its depth and field of view and maps
// points between the world and the full screen with a plain pinhole projection from its transform.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float depth;
        public float fieldOfView = 60f;

        /// <summary>Width over height of the screen it fills.</summary>
        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        /// <summary>The first enabled camera on an active object tagged "MainCamera", or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects())
                {
                    if (go.activeInHierarchy && go.CompareTag("MainCamera"))
                    {
                        Camera camera = go.FindComponent(typeof(Camera)) as Camera;
                        if (camera != null && camera.enabled)
                        {
                            return camera;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>The camera rendering now: nothing is ever rendered, so none.</summary>
        public static Camera current
        {
            get { return null; }
        }

        /// <summary>World to camera space, with the camera looking down its -z as the engine has it.</summary>
        public Matrix4x4 worldToCameraMatrix
        {
            get { return Matrix4x4.TRS(transform.position, transform.rotation, new Vector3(1f, 1f, -1f)).inverse; }
        }

        /// <summary>Pixels from the screen's bottom left, and z the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 d = position - t.position;
            float z = Vector3.Dot(d, t.forward);
            float halfHeight = z * HalfFovTan();
            float halfWidth = halfHeight * aspect;
            return new Vector3(
                (Vector3.Dot(d, t.right) / halfWidth + 1f) * 0.5f * Screen.width,
                (Vector3.Dot(d, t.up) / halfHeight + 1f) * 0.5f * Screen.height,
                z);
        }

        /// <summary>The world point at the screen pixel, z units in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Transform t = transform;
            float halfHeight = position.z * HalfFovTan();
            float halfWidth = halfHeight * aspect;
            float x = (position.x / Screen.width * 2f - 1f) * halfWidth;
            float y = (position.y / Screen.height * 2f - 1f) * halfHeight;
            return t.position + t.right * x + t.up * y + t.forward * position.z;
        }

        private float HalfFovTan()
        {
            return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        }
    }
}
