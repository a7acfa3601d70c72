/*
 * Builds one textured quad on the XZ plane for the map background. The quad's size comes from the
 * texture's pixel size divided by the map's tile size, so one tile's worth of pixels covers one
 * world unit, and backgroundScale then scales it. UpdateMeshInfo makes sure a MeshRenderer and a
 * MeshFilter exist and clears the old mesh state. It then creates a new material and mesh, lets
 * the virtual UpdateMesh fill in the geometry, and assigns the result to the filter. tileBound
 * records the quad's extents. OnInverseMap needs tileMesh to be built already, because it rewrites
 * that mesh's UVs and mirrors the local Z position.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A mesh for background of map
/// </summary>
public class LFMapBackGround: MonoBehaviour {
    
    /*****************************************************************/
    //  Attributes
    /*****************************************************************/
    public Texture2D imgSource;
    public MeshFilter tileMeshFilter;
    public Mesh tileMesh;
    public bool isRepeat;
    
    /// <summary>
    /// Extents of the built quad as (minX, minZ, maxX, maxZ). ClearMeshInfo resets it to zero, and
    /// only UpdateMesh fills it in again.
    /// </summary>
    public Vector4 tileBound = Vector4.zero;
    public float backgroundScale = 1.0f;
    
    /*****************************************************************/
    //  Functions
    /*****************************************************************/
    /// <summary>
    /// Clear all information of mesh
    /// </summary>
    public void ClearMeshInfo() {
        var meshRenderer = GetComponent<MeshRenderer>();
        if(meshRenderer != null) {
            meshRenderer.material = null;
            meshRenderer.sharedMaterial = null;
        }
        
        this.tileMeshFilter = null;
        this.tileMesh = null;
        MeshFilter meshFilter = GetComponent<MeshFilter>();
        if(meshFilter != null) {
            meshFilter.sharedMesh = null;
            meshFilter.mesh = null;
            meshFilter = null;
        }
        
        var meshCollider = GetComponent<MeshCollider>();
        if(meshCollider != null) {
            meshCollider.sharedMesh = null;
        }
        
        tileBound = Vector4.zero;
    }
    
    /// <summary>
    /// Update the information of mesh
    /// </summary>
    public virtual void UpdateMeshInfo() {
        // With no texture the call returns before ClearMeshInfo, so any existing mesh and material
        // stay in place.
        if(imgSource == null) return;

        var meshRenderer = GetComponent<MeshRenderer>();
        if(meshRenderer == null) {
            meshRenderer = this.gameObject.AddComponent<MeshRenderer>();
            if(meshRenderer == null) return;   
        }

        // ClearMeshInfo nulls tileMeshFilter, so the filter has to be fetched or added again right
        // after it.
        ClearMeshInfo();
        this.tileMeshFilter = GetComponent<MeshFilter>();
        if(this.tileMeshFilter == null) {
            this.tileMeshFilter = this.gameObject.AddComponent<MeshFilter>();
            if(this.tileMeshFilter == null) return;
        }
        // Each call creates a fresh Material. isRepeat chooses "Sprites/Diffuse", otherwise
        // "Sprites/Default".
        meshRenderer.sharedMaterial = isRepeat ? new Material(Shader.Find("Sprites/Diffuse")) : new Material(Shader.Find("Sprites/Default"));
        meshRenderer.sharedMaterial.mainTexture = imgSource;
        
        tileMeshFilter.mesh = null;
        tileMeshFilter.sharedMesh = null;
        this.tileMesh = new Mesh();
        if(this.tileMesh == null) return;

        // If UpdateMesh returns early, the mesh stays empty but is still assigned below, and
        // tileBound stays zero from ClearMeshInfo.
        UpdateMesh(this.imgSource, this.tileMesh, meshRenderer);
        
        tileMeshFilter.mesh = this.tileMesh;
    }
    
    protected virtual void UpdateMesh(Texture2D img, Mesh mesh, MeshRenderer renderer) {
        List<Vector3> verticles = new List<Vector3>();
        List<int> tris = new List<int>();
        List<Vector2> uvs = new List<Vector2>();
        List<Vector3> normals = new List<Vector3>();
        ushort count = 0;
        
        // Stops division by zero in the extents below. SetInstance has to have published TileWidth
        // and TileHeight before this runs.
        if(LFMapComponent.TileWidth <= 0.0f || LFMapComponent.TileHeight <= 0.0f || backgroundScale <= 0.0f) return;
        
        float width = img.width;
        float height = img.height;
        // Example: a 1024x512 image with 64x64 tiles and scale 1 gives minx -8, maxx 8, miny -4
        // and maxy 4, which is a 16 by 8 unit quad centred on the object.
        float minx = -width / 2.0f / LFMapComponent.TileWidth * backgroundScale;
        float miny = -height / 2.0f / LFMapComponent.TileHeight * backgroundScale;
        float maxx = width / 2.0f / LFMapComponent.TileWidth * backgroundScale;
        float maxy = height / 2.0f / LFMapComponent.TileHeight * backgroundScale;
        Debug.Log(LFMapComponent.TileWidth);
        
        Util.SetVerticesInfoXZ(new Vector4(minx, miny, maxx, maxy), verticles, tris, normals, count, -1.0f);
        count += 4;
        
        float vx = 0.0f;
        float vy = height;
        float vw = width;
        float vh = 0.0f;
        // Passes the whole image as a pixel rectangle from 0 to width and 0 to height, so the quad
        // shows the full texture once.
        Util.SetUVInfo(new Vector4(vx, vh, vw, vy), width, height, uvs);
        
        mesh.vertices = verticles.ToArray();
        mesh.uv = uvs.ToArray();
        mesh.triangles = tris.ToArray();
        mesh.normals = normals.ToArray();
        mesh.RecalculateBounds();
        // RecalculateNormals replaces the normals assigned a few lines above with computed ones.
        mesh.RecalculateNormals();
        
        this.tileBound.x = minx;
        this.tileBound.y = miny;
        this.tileBound.z = maxx;
        this.tileBound.w = maxy;
    }

    /// <summary>
    /// Reverses the order of every group of four UVs, so index 0,1,2,3 becomes 3,2,1,0, then
    /// negates the local Z position. Calling it twice restores the original state.
    /// </summary>
    public void OnInverseMap() {
        var uvs = this.tileMesh.uv;
        for (int index = 0; index < uvs.Length / 4; ++index) {
            var tmp = new Vector2[4] {uvs[index * 4 + 3], uvs[index * 4 + 2], uvs[index * 4 + 1], uvs[index * 4]};
            for (var tmpIndex = 0; tmpIndex < 4; ++tmpIndex) {
                uvs[index * 4 + tmpIndex] = tmp[tmpIndex];
            }
        }

        // Unity's Mesh.uv getter returns a copy, so the edited array has to be assigned back for
        // the change to take effect.
        this.tileMesh.uv = uvs;

        var localPos = this.transform.localPosition;
        localPos.z = -localPos.z;
        this.transform.localPosition = localPos;
    }
}
