/*
 * Replaces the background quad with a fence quad that is fenceWidth by fenceHeight world units and
 * centred on the object. The texture is tiled through the material's mainTextureScale rather than
 * by stretching. After the mesh is built, the shadow child is rebuilt. All children are destroyed
 * first. A "FenceShadow" child is created only when a shadow image, a direction and a positive
 * width are all set, and it receives this fence in Init, which reads the shadow fields declared
 * here. This override does not write tileBound, so tileBound keeps the zero that ClearMeshInfo
 * left.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class LFMapBackGroundFence: LFMapBackGround {
    
    /*****************************************************************/
    //  Attributes
    /*****************************************************************/
    public float fenceWidth = 1.0f;
    public float fenceHeight = 1.0f;
    
    // 맵 그림자 정보
    public LFMapBackGroundFenceShadow.DIRECTION shadowDirection = LFMapBackGroundFenceShadow.DIRECTION.NONE;
    public Texture2D shadowImage = null;
    public float shadowWidth = 1.0f;
    public Color shadowColor = new Color(0, 0, 0, 0.5f);
    
    /*****************************************************************/
    //  Functions
    /*****************************************************************/
    /// <summary>
    /// Update Meshinfo
    /// </summary>
    /// <param name="img">the source img</param>
    /// <param name="mesh">The mesh created</param>
    /// <param name="renderer">the renderer of mesh created</param>
    protected override void UpdateMesh(Texture2D img, Mesh mesh, MeshRenderer renderer) {
        // Vertexes
        List<Vector3> verticles = new List<Vector3>();
        List<int> tris = new List<int>();
        List<Vector2> uvs = new List<Vector2>();
        List<Vector3> normals = new List<Vector3>();
        ushort count = 0;
        
        // prevent 0 mesh
        if(LFMapComponent.TileWidth <= 0.0f || LFMapComponent.TileHeight <= 0.0f || backgroundScale <= 0.0f) return;
        
        // defaults
        float width = img.width;
        float height = img.height;
        
        // verticles
        Util.SetVerticesInfoXZ(new Vector4(-fenceWidth / 2.0f, -fenceHeight / 2.0f, fenceWidth / 2.0f, fenceHeight / 2.0f), verticles, tris, normals, count, 0.0f);
        count += 4;
        
        // UVs
        float vx = 0.0f;
        float vw = width;
        float vh = 0.0f;
        float vy = height;
        Util.SetUVInfo(new Vector4(vx, vh, vw, vy), width, height, uvs);
        
        // tilesizex is the image width measured in tiles. Example: a 128 px texture with 64 px
        // tiles is 2 tiles wide, so a fence 3 units wide gets a scale of 1.5 and the texture
        // repeats one and a half times. UpdateMeshInfo sets sharedMaterial before calling this,
        // which the next line relies on.
        float tilesizex = width / LFMapComponent.instance.tileWidth;
        float tilesizey = height / LFMapComponent.instance.tileHeight;
        renderer.sharedMaterial.mainTextureScale = new Vector2(fenceWidth / tilesizex, fenceHeight / tilesizey);
        // set informations of vertices and uvs
        mesh.vertices = verticles.ToArray();
        mesh.uv = uvs.ToArray();
        mesh.triangles = tris.ToArray();
        mesh.normals = normals.ToArray();
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
        
        // The shadow is rebuilt every time the fence mesh is rebuilt, so changes to the shadow
        // fields only show after the next UpdateMeshInfo.
        UpdateShadow();
    }
    
    private void UpdateShadow() {
        // DestroyChildren removes every child of the fence, not only an earlier shadow.
        ClearShadow();
        if(shadowImage == null || shadowDirection == LFMapBackGroundFenceShadow.DIRECTION.NONE || shadowWidth <= 0.0f) return;
        
        // create gameobject
        GameObject shadow = new GameObject();
        shadow.transform.parent = this.transform;
        shadow.ResetTransformation(true, true, true);
        shadow.name = "FenceShadow";
        
        LFMapBackGroundFenceShadow fenceShadow = Util.GetOrAddComponent<LFMapBackGroundFenceShadow>(shadow);
        // Init also re-parents the shadow and sets its world position, so its result replaces the
        // reset transform applied above.
        if(fenceShadow) {
            fenceShadow.Init(this);
        }
    }
    
    private void ClearShadow() {
        NGUITools.DestroyChildren(transform);
    }
}
