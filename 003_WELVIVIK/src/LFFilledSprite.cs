/*
 * Builds a mesh for one atlas sprite, cut to a fill fraction, and attaches it to the object's
 * MeshFilter and MeshRenderer. Setting FillAmount to a new value calls UpdateMeshInfo. That method
 * looks up the sprite by name in the serialized atlas, detaches the old material and mesh through
 * ClearMeshInfo, builds a new Mesh in UpdateMesh, and assigns it with the atlas's sprite material.
 * UpdateMesh turns sprite pixel sizes into local units by dividing by size, passes vertex,
 * triangle and UV layout to Util.SetFillAmount, and records the padded extents in bound. The mesh
 * is rebuilt only when FillAmount changes or UpdateMeshInfo is called directly.
 */
using UnityEngine;
using System;

public class LFFilledSprite : MonoBehaviour
{
    /// <summary>
    /// Local-space extents of the padded sprite as (minX, minY, maxX, maxY); UpdateMesh writes it
    /// and ClearMeshInfo resets it to zero.
    /// </summary>
    public Vector4 bound = Vector4.zero;
    /// <summary>
    /// Pixels per local unit on each axis; every pixel measure in UpdateMesh is divided by it, so a
    /// zero component gives infinite coordinates.
    /// </summary>
    public Vector2 size = new Vector2(1f, 1f);

    MeshRenderer spriteRenderer;
    
    [HideInInspector, SerializeField]
    UIAtlas atlas;
    [HideInInspector, SerializeField]
    string spriteName;
    [HideInInspector, SerializeField]
    public Mesh mesh;

    UISpriteData sdata;
    MeshFilter meshFilter;

    float fillAmount;
    /// <summary>
    /// The setter ignores a value equal to the current one, so nothing is rebuilt then; fillAmount
    /// starts at 0, so assigning 0 first does not build a mesh.
    /// </summary>
    public float FillAmount
    {
        get
        {
            return this.fillAmount;
        }

        set
        {
            if (value == this.fillAmount)
            {
                return;
            }

            this.fillAmount = value;
            this.UpdateMeshInfo();
        }
    }
    public bool inverse;
    void Start()
    {

    }

    /// <summary>
    /// Fills the given mesh from the sprite data; setbound controls whether bound is rewritten from
    /// the padded size.
    /// </summary>
    void UpdateMesh(UISpriteData sdata, Mesh mesh, bool setbound = true)
    {
        Vector3[] vertices = new Vector3[5];
        int[] triangles = new int[12];
        Vector2[] uvs = new Vector2[5];
        Vector3[] normals = new Vector3[5];

        ushort vv_cnt = 0;

        float TextureWidth = (float)atlas.texture.width;
        float TextureHeight = (float)atlas.texture.height;
        // Example: width 100, paddingLeft 10, paddingRight 6, size.x 100 gives mesh_width 116,
        // mesh_x1 = (-58 + 10) / 100 = -0.48 and mesh_x2 = (58 - 6) / 100 = 0.52, so the drawn
        // area sits inside the padded area and is shifted by the padding difference.
        float mesh_width = sdata.width + (sdata.hasPadding ? sdata.paddingLeft + sdata.paddingRight : 0f);
        float mesh_height = sdata.height + (sdata.hasPadding ? sdata.paddingTop + sdata.paddingBottom : 0f);
        float mesh_x1 = (-mesh_width / 2f + (sdata.hasPadding ? sdata.paddingLeft : 0f)) / this.size.x;
        float mesh_y1 = (-mesh_height / 2f + (sdata.hasPadding ? sdata.paddingBottom : 0f)) / this.size.y;
        float mesh_x2 = (mesh_width / 2f - (sdata.hasPadding ? sdata.paddingRight : 0f)) / this.size.x;
        float mesh_y2 = (mesh_height / 2f - (sdata.hasPadding ? sdata.paddingTop : 0f)) / this.size.y;

        vv_cnt = 11;

        // The first Rect carries the corner coordinates x1, y1, x2, y2. The UV Rect flips y with
        // TextureHeight - y - height, because the sprite's y is measured from the top and texture
        // space starts at the bottom.
        Util.SetFillAmount(
            new Rect(mesh_x1, mesh_y1, mesh_x2, mesh_y2),
            ref vertices,
            ref triangles,
            ref normals,
            new Rect(sdata.x, TextureHeight - sdata.y - sdata.height, sdata.width, sdata.height),
            new Vector2(TextureWidth, TextureHeight),
            ref uvs,
            this.FillAmount,
            inverse);

        Color[] colors = new Color[vv_cnt];

        for (global::System.Int32 i = 0; i < colors.Length; ++i)
        {
            colors[i] = Color.white;
        }

        mesh.vertices = vertices;
        mesh.uv = uvs;
        mesh.triangles = triangles;
        mesh.normals = normals;
        mesh.colors = colors;
        // The bounds are recalculated after the new vertices are assigned, so culling uses the new
        // extents. RecalculateNormals then replaces the normals filled in by SetFillAmount with
        // normals computed from the triangles.
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();

        if (setbound)
        {
            // With the numbers above, bound.x = -116 / 100 / 2 = -0.58 and bound.z = 0.58; bound
            // covers the full padded width, not only the drawn part.
            bound.x = -mesh_width / this.size.x / 2f;
            bound.y = -mesh_height / this.size.y / 2f;
            bound.z = mesh_width / this.size.x / 2f;
            bound.w = mesh_height / this.size.y / 2f;
        }
    }

    /// <summary>
    /// Detaches the material from the renderer and the mesh from the filter, drops both cached
    /// references and zeroes bound. It does not remove any components.
    /// </summary>
    public void ClearMeshInfo()
    {
        var sRenderer = GetComponent<MeshRenderer>();
        if (sRenderer != null)
        {
            sRenderer.material = null;
            sRenderer.sharedMaterial = null;
        }

        meshFilter = null;
        this.mesh = null;

        var mFilter = GetComponent<MeshFilter>();
        if (mFilter != null)
        {
            mFilter.sharedMesh = null;
            mFilter.mesh = null;
            mFilter = null;
        }

        var m_Collider = GetComponent<MeshCollider>();

        this.bound = Vector4.zero;
    }
    /// <summary>
    /// Returns without changes when the atlas or the sprite name cannot be resolved, so the
    /// previous mesh stays visible. Otherwise it adds a MeshRenderer or MeshFilter when one is
    /// missing. ClearMeshInfo must run before the new Mesh is created, because it sets this.mesh to
    /// null.
    /// </summary>
    public void UpdateMeshInfo()
    {
        if (this.atlas == null)
        {
            return;
        }
        this.sdata = this.atlas.GetSprite(this.spriteName);
        if (this.sdata == null)
        {
            return;
        }

        spriteRenderer = this.GetComponent<MeshRenderer>();
        if (spriteRenderer == null)
        {
            spriteRenderer = this.gameObject.AddComponent<MeshRenderer>();
            if (spriteRenderer == null)
            {
                return;
            }
        }

        this.ClearMeshInfo();

        mesh = new Mesh();
        if (mesh == null)
        {
            mesh = new Mesh();
        }
        UpdateMesh(this.sdata, mesh, true);

        meshFilter = this.GetComponent<MeshFilter>();
        if (meshFilter == null)
        {
            meshFilter = this.gameObject.AddComponent<MeshFilter>();
            if (meshFilter == null)
            {
                return;
            }
        }
        meshFilter.mesh = null;
        meshFilter.sharedMesh = null;

        // The material is set before the mesh is attached. Shadows and light and reflection probes
        // are turned off, and motion vectors come only from the camera.
        spriteRenderer.sharedMaterial = atlas.spriteMaterial;
        spriteRenderer.receiveShadows = false;
        spriteRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        spriteRenderer.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;
        spriteRenderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
        spriteRenderer.motionVectorGenerationMode = MotionVectorGenerationMode.Camera;
        meshFilter.sharedMesh = mesh;
    }
}
