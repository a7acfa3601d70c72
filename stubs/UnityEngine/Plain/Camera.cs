// Stand-in for the Unity engine (UnityEngine.dll): Camera with the screen and world conversions done as plain math
// on the fixed screen size; it renders nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Draws nothing.
    public class GUILayer : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        static readonly List<Camera> s_Cameras = new List<Camera>();

        public Camera() { lock (s_Cameras) s_Cameras.Add(this); }

        public float fieldOfView { get; set; } = 60f;
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; }
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public RenderTexture targetTexture { get; set; }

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

        // ---- conversions: the camera looks down its transform's forward axis over the whole screen ----

        float Width { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        float Height { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
        float Aspect { get { return Height > 0f ? Width / Height : 1f; } }
        Vector3 CamPos { get { return transform != null ? transform.position : Vector3.zero; } }
        Quaternion CamRot { get { return transform != null ? transform.rotation : Quaternion.identity; } }

        // Half the height of the view at the given depth.
        float HalfHeight(float z)
        {
            return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(CamRot) * (position - CamPos);
            float halfH = HalfHeight(p.z);
            if (halfH == 0f) return new Vector3(Width * 0.5f, Height * 0.5f, p.z);
            float vx = p.x / (halfH * Aspect) * 0.5f + 0.5f, vy = p.y / halfH * 0.5f + 0.5f;
            return new Vector3(vx * Width, vy * Height, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float nx = Width != 0f ? position.x / Width * 2f - 1f : 0f;
            float ny = Height != 0f ? position.y / Height * 2f - 1f : 0f;
            float halfH = HalfHeight(position.z);
            return CamPos + CamRot * new Vector3(nx * halfH * Aspect, ny * halfH, position.z);
        }
    }
}
