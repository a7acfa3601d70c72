// Stand-in for the Unity engine (UnityEngine.dll): Camera with the screen, viewport and world conversions done as plain math
// on the fixed screen size; it renders nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }

    // Draws nothing.
    public class GUILayer : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        internal static readonly List<Camera> s_Cameras = new List<Camera>();

        public Camera() { lock (s_Cameras) s_Cameras.Add(this); }

        public float fieldOfView { get; set; } = 60f;
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; }
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public int eventMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public bool allowHDR { get; set; }
        public bool allowMSAA { get; set; } = true;
        public bool useOcclusionCulling { get; set; } = true;
        public DepthTextureMode depthTextureMode { get; set; }
        public float[] layerCullDistances { get; set; } = new float[32];
        public bool layerCullSpherical { get; set; }
        public float aspect
        {
            get { return m_Aspect > 0f ? m_Aspect : (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); }
            set { m_Aspect = value; }
        }
        float m_Aspect;

        public Rect pixelRect
        {
            get
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h);
            }
        }
        public int pixelWidth { get { return (int)pixelRect.width; } }
        public int pixelHeight { get { return (int)pixelRect.height; } }

        static bool Usable(Camera c) { return c != null && c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy; }

        // The first enabled camera tagged MainCamera, else the first enabled camera.
        public static Camera main
        {
            get
            {
                lock (s_Cameras)
                {
                    s_Cameras.RemoveAll(c => c == null);
                    foreach (Camera c in s_Cameras)
                        if (Usable(c) && c.CompareTag("MainCamera")) return c;
                    foreach (Camera c in s_Cameras)
                        if (Usable(c)) return c;
                }
                return null;
            }
        }

        public static Camera current { get { return main; } }

        public static Camera[] allCameras
        {
            get
            {
                lock (s_Cameras)
                {
                    s_Cameras.RemoveAll(c => c == null);
                    return s_Cameras.FindAll(Usable).ToArray();
                }
            }
        }

        public static int allCamerasCount { get { return allCameras.Length; } }

        public void Render() { }
        public void ResetAspect() { m_Aspect = 0f; }
        public void SetReplacementShader(Shader shader, string replacementTag) { }
        public void ResetReplacementShader() { }

        // ---- conversions: view space looks down +z from the camera's transform ----

        Vector3 CamPos { get { return transform != null ? transform.position : Vector3.zero; } }
        Quaternion CamRot { get { return transform != null ? transform.rotation : Quaternion.identity; } }

        // View-space point (x, y on the plane at depth z) from a viewport point.
        Vector3 ViewportToView(Vector3 v)
        {
            float nx = v.x * 2f - 1f, ny = v.y * 2f - 1f;
            if (orthographic)
                return new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, v.z);
            float halfH = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * v.z;
            return new Vector3(nx * halfH * aspect, ny * halfH, v.z);
        }

        Vector3 ViewToViewport(Vector3 p)
        {
            float halfH = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * p.z;
            if (halfH == 0f) return new Vector3(0.5f, 0.5f, p.z);
            return new Vector3(p.x / (halfH * aspect) * 0.5f + 0.5f, p.y / halfH * 0.5f + 0.5f, p.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(CamRot) * (position - CamPos);
            return ViewToViewport(p);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return CamPos + CamRot * ViewportToView(position);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.width != 0f ? (position.x - r.x) / r.width : 0f, r.height != 0f ? (position.y - r.y) / r.height : 0f, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        public Ray ViewportPointToRay(Vector3 position)
        {
            if (orthographic)
            {
                Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
                return new Ray(origin, CamRot * Vector3.forward);
            }
            Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, 1f));
            return new Ray(CamPos, far - CamPos);
        }

        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

        public Matrix4x4 worldToCameraMatrix
        {
            get { return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * Matrix4x4.TRS(CamPos, CamRot, Vector3.one).inverse; }
        }

        public Matrix4x4 cameraToWorldMatrix { get { return worldToCameraMatrix.inverse; } }
    }
}
