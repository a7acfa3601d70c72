// Stand-in for the Unity engine (UnityEngine.dll): renderers, materials, shaders, textures, meshes and fonts.
// Plain: they hold their values and draw nothing.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
    public enum LightProbeUsage { Off, BlendProbes }
    public enum ReflectionProbeUsage { Off, BlendProbes }
}

namespace UnityEngine
{
    public enum MotionVectorGenerationMode { Camera, Object, ForceNoMotion }
    public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }
    public enum RenderTextureFormat { ARGB32 }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

        // A shader asked for by name: one per name, holding nothing.
        public static Shader Find(string name)
        {
            lock (s_shaders)
            {
                Shader shader;
                // A name with no matching shader gives a new empty Shader in this stub, unlike
                // Unity, which returns null.
                if (!s_shaders.TryGetValue(name ?? "", out shader))
                {
                    shader = new Shader();
                    shader.name = name;
                    s_shaders[name ?? ""] = shader;
                }
                return shader;
            }
        }

        public static int PropertyToID(string name)
        {
            lock (s_ids)
            {
                int id;
                if (!s_ids.TryGetValue(name ?? "", out id))
                {
                    id = s_ids.Count + 1;
                    s_ids[name ?? ""] = id;
                }
                return id;
            }
        }

        internal static string NameOfID(int id)
        {
            lock (s_ids)
            {
                foreach (KeyValuePair<string, int> pair in s_ids)
                    if (pair.Value == id) return pair.Key;
            }
            return "#" + id;
        }
    }

    public class Material : Object
    {
        Dictionary<string, object> m_Values = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            if (source == null) return;
            shader = source.shader;
            renderQueue = source.renderQueue;
            m_Values = new Dictionary<string, object>(source.m_Values);
            name = source.name;
        }
        internal Material() { }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = -1;

        public Color color { get { return Get("_Color", Color.white); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return Get<Texture>("_MainTex", null); } set { m_Values["_MainTex"] = value; } }
        public Vector2 mainTextureScale { get { return Get("_MainTex_ST.scale", Vector2.one); } set { m_Values["_MainTex_ST.scale"] = value; } }

        T Get<T>(string name, T fallback)
        {
            object v;
            if (m_Values.TryGetValue(name, out v) && v is T) return (T)v;
            return fallback;
        }

        public void SetColor(string name, Color value) { m_Values[name] = value; }
        public void SetFloat(string name, float value) { m_Values[name] = value; }
        public void SetFloat(int nameID, float value) { SetFloat(Shader.NameOfID(nameID), value); }
        public float GetFloat(string name) { return Get(name, 0f); }
    }

    public class Renderer : Component
    {
        Material[] m_SharedMaterials = new Material[0];
        bool m_Instanced;
        bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        public LightProbeUsage lightProbeUsage { get; set; } = LightProbeUsage.BlendProbes;
        public ReflectionProbeUsage reflectionProbeUsage { get; set; } = ReflectionProbeUsage.BlendProbes;
        public MotionVectorGenerationMode motionVectorGenerationMode { get; set; }
        public int sortingOrder { get; set; }

        public Bounds bounds
        {
            // Always a zero-size box at the transform's position, unlike Unity, where the box
            // encloses the rendered geometry.
            get { return new Bounds(transform != null ? transform.position : Vector3.zero, Vector3.zero); }
        }

        public Material sharedMaterial
        {
            get { return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
            set
            {
                m_SharedMaterials = m_SharedMaterials.Length == 0 ? new Material[1] : (Material[])m_SharedMaterials.Clone();
                m_SharedMaterials[0] = value;
                m_Instanced = false;
            }
        }

        // The renderer's own copies of its shared materials, made on first use (a blank material when none is set).
        public Material material
        {
            get { return materials[0]; }
            set { sharedMaterial = value; m_Instanced = true; }
        }

        public Material[] materials
        {
            get
            {
                if (!m_Instanced)
                {
                    if (m_SharedMaterials.Length == 0) m_SharedMaterials = new Material[1];
                    Material[] copies = new Material[m_SharedMaterials.Length];
                    for (int i = 0; i < copies.Length; i++)
                    {
                        copies[i] = new Material(m_SharedMaterials[i]);
                        if (m_SharedMaterials[i] != null) copies[i].name = m_SharedMaterials[i].name + " (Instance)";
                    }
                    m_SharedMaterials = copies;
                    m_Instanced = true;
                }
                return (Material[])m_SharedMaterials.Clone();
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        /// <summary>
        /// Does nothing here, unlike Unity, which removes every point of the trail.
        /// </summary>
        public void Clear() { }
    }

    public class Texture : Object
    {
        protected int m_Width;
        protected int m_Height;

        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
    }

    public class Texture2D : Texture
    {
        Color[] m_Pixels;

        internal Texture2D() : this(1, 1, TextureFormat.ARGB32, false) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_Width = width;
            m_Height = height;
            m_Pixels = new Color[Math.Max(0, width * height)];
        }

        Color GetPixel(int x, int y)
        {
            if (m_Width == 0 || m_Height == 0) return Color.clear;
            x = Mathf.Clamp(x, 0, m_Width - 1);
            y = Mathf.Clamp(y, 0, m_Height - 1);
            return m_Pixels[y * m_Width + x];
        }

        /// <summary>
        /// Returns the nearest texel, with u and v clamped to the edge, and does no blending,
        /// unlike Unity, which filters between the neighbouring texels.
        /// </summary>
        public Color GetPixelBilinear(float u, float v) { return GetPixel((int)(u * m_Width), (int)(v * m_Height)); }
        public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
        public void SetPixels(Color[] colors, int miplevel)
        {
            // Only mip level 0 is stored, and only as many colors as both arrays hold are copied,
            // unlike Unity, which writes the given mip level.
            if (miplevel == 0) Array.Copy(colors, m_Pixels, Math.Min(colors.Length, m_Pixels.Length));
        }
        /// <summary>
        /// Does nothing here because pixels are read and written in place, unlike Unity, which
        /// uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }

        // Screen contents are blank: the read region becomes transparent black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++)
                {
                    int x = destX + i, y = destY + j;
                    if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) m_Pixels[y * m_Width + x] = Color.clear;
                }
        }

        // Images are not encoded: a blank byte array stands for the file.
        public byte[] EncodeToPNG() { return new byte[0]; }
        public byte[] EncodeToJPG() { return new byte[0]; }
    }

    public class RenderTexture : Texture
    {
        bool m_Created;

        internal RenderTexture() { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { m_Width = width; m_Height = height; }

        /// <summary>
        /// Only sets a flag and always reports success, unlike Unity, which creates the GPU
        /// resource.
        /// </summary>
        public bool Create() { m_Created = true; return m_Created; }
    }

    public class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector3[] m_Normals = new Vector3[0];
        Vector2[] m_UV = new Vector2[0];
        Color[] m_Colors = new Color[0];
        int[] m_Triangles = new int[0];

        public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = Copy(value); } }
        public Vector3[] normals { get { return (Vector3[])m_Normals.Clone(); } set { m_Normals = Copy(value); } }
        public Vector2[] uv { get { return (Vector2[])m_UV.Clone(); } set { m_UV = Copy(value); } }
        public Color[] colors { get { return (Color[])m_Colors.Clone(); } set { m_Colors = Copy(value); } }
        /// <summary>
        /// Setting triangles leaves bounds as they were in this stub, unlike Unity, which
        /// recalculates the bounds on that assignment.
        /// </summary>
        public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = Copy(value); } }
        public Bounds bounds { get; set; }

        static T[] Copy<T>(T[] a) { return a != null ? (T[])a.Clone() : new T[0]; }

        public void SetColors(List<Color> inColors) { m_Colors = inColors.ToArray(); }

        public void Clear()
        {
            m_Vertices = new Vector3[0];
            m_Normals = new Vector3[0];
            m_UV = new Vector2[0];
            m_Colors = new Color[0];
            m_Triangles = new int[0];
            bounds = new Bounds();
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) { bounds = new Bounds(); return; }
            Vector3 min = m_Vertices[0], max = m_Vertices[0];
            foreach (Vector3 v in m_Vertices) { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        // Each vertex normal is the normalized sum of the face normals around it.
        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[m_Vertices.Length];
            for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
            {
                int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
                Vector3 f = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
                n[a] += f; n[b] += f; n[c] += f;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            m_Normals = n;
        }
    }

    public class MeshFilter : Component
    {
        Mesh m_Mesh;

        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }

        // The filter's own mesh, made on first use when none is set.
        public Mesh mesh
        {
            // An existing mesh is returned itself, not copied, so edits reach every holder of the
            // shared mesh. Unity instead gives the filter its own copy on first access.
            get { if (m_Mesh == null) m_Mesh = new Mesh(); return m_Mesh; }
            set { m_Mesh = value; }
        }
    }

    public class Font : Object
    {
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }
}
