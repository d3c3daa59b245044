// Stand-in for the engine's Camera (UnityEngine): a perspective camera whose projections between world, viewport and screen are computed
// from its transform, field of view and the screen (or target texture) size; it renders nothing.
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object tagged "MainCamera", or null.</summary>
        public static Camera main
        {
            get
            {
                return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
            }
        }

        /// <summary>Vertical field of view in degrees.</summary>
        public float fieldOfView { get; set; } = 60f;

        public float nearClipPlane { get; set; } = 0.3f;

        public float farClipPlane { get; set; } = 1000f;

        public int cullingMask { get; set; } = -1;

        public RenderTexture targetTexture { get; set; }

        public bool clearStencilAfterLightingPass { get; set; }

        internal Shader ReplacementShader { get; private set; }

        internal string ReplacementTag { get; private set; }

        public void SetReplacementShader(Shader shader, string replacementTag)
        {
            ReplacementShader = shader;
            ReplacementTag = replacementTag;
        }

        public void ResetReplacementShader()
        {
            ReplacementShader = null;
            ReplacementTag = null;
        }

        float PixelWidth
        {
            get { return targetTexture != null ? targetTexture.width : Screen.width; }
        }

        float PixelHeight
        {
            get { return targetTexture != null ? targetTexture.height : Screen.height; }
        }

        float TanHalfFov
        {
            get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
        }

        float Aspect
        {
            get { return PixelHeight > 0f ? PixelWidth / PixelHeight : 1f; }
        }

        /// <summary>Viewport coordinates (0..1 across the view, bottom-left origin); z is the distance in front of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float depth = local.z;
            float halfHeight = TanHalfFov * depth;
            float halfWidth = halfHeight * Aspect;
            if (Mathf.Approximately(depth, 0f))
                return new Vector3(0.5f, 0.5f, depth);
            return new Vector3(0.5f + local.x / (2f * halfWidth), 0.5f + local.y / (2f * halfHeight), depth);
        }

        /// <summary>Screen coordinates in pixels (bottom-left origin); z is the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 viewport = WorldToViewportPoint(position);
            return new Vector3(viewport.x * PixelWidth, viewport.y * PixelHeight, viewport.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(PixelWidth > 0f ? position.x / PixelWidth : 0f, PixelHeight > 0f ? position.y / PixelHeight : 0f, position.z);
        }

        /// <summary>The ray from the near plane through the given screen point.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 viewport = ScreenToViewportPoint(position);
            float tan = TanHalfFov;
            Vector3 local = new Vector3((viewport.x - 0.5f) * 2f * tan * Aspect, (viewport.y - 0.5f) * 2f * tan, 1f);
            Vector3 direction = (transform.rotation * local).normalized;
            Vector3 origin = transform.position + transform.rotation * (local * nearClipPlane);
            return new Ray(origin, direction);
        }
    }
}
