/*
 * Builds one tinted quad that lies along one side of a fence. Init copies the fence's shadow
 * settings and sizes the quad so that one dimension is the shadow width and the other matches the
 * fence edge it touches. It then offsets the quad's centre from the fence's world position to that
 * edge. Generate builds the mesh with a new material using the "Unlit/Transparent Colored
 * (Stencil)" shader, tinted by shadowColor and tiled the same way as the fence. Init parents the
 * object to the fence and only then sets its world position at a fixed height.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class LFMapBackGroundFenceShadow: MonoBehaviour {
    /*****************************************************************/
    //  Enumulation
    /*****************************************************************/
    public enum DIRECTION {
        NONE = 0,
        LEFT,
        RIGHT,
        TOP,
        BOTTOM,
    }
    
    /*****************************************************************/
    //  Attributes
    /*****************************************************************/
    protected Texture2D shadowimg;
    private MeshRenderer shadowRenderer;
    private Mesh shadowMesh;
    private float fenceWidth;
    private float fenceHeight;
    
    private DIRECTION shadowDirection = DIRECTION.NONE;
    private Color shadowColor = new Color(0, 0, 0, 0.5f);
    
    /*****************************************************************/
    //  Functions
    /*****************************************************************/
    public void Init(LFMapBackGroundFence parent) {
        // A missing parent, a NONE direction or no shadow image leaves this component without a
        // mesh.
        if(parent == null || parent.shadowDirection == DIRECTION.NONE || parent.shadowImage == null) return;
        
        shadowDirection = parent.shadowDirection;
        // Both sizes start at shadowWidth. The switch then replaces the dimension that runs along
        // the fence edge with the fence's own size.
        fenceWidth = parent.shadowWidth;
        fenceHeight = parent.shadowWidth;
        
        Vector3 pos = parent.transform.position;
        switch(shadowDirection) {
            case DIRECTION.LEFT:
                // Example: a fence 4 wide with a shadow width of 1 moves the centre 2.5 units
                // left, so the shadow spans from -3 to -2 and its right edge meets the fence's
                // left edge.
                pos.x -= parent.fenceWidth / 2.0f + fenceWidth / 2.0f;
                fenceHeight = parent.fenceHeight;
                break;
            case DIRECTION.RIGHT:
                pos.x += parent.fenceWidth / 2.0f + fenceWidth / 2.0f;
                fenceHeight = parent.fenceHeight;
                break;
            case DIRECTION.TOP:
                pos.z += parent.fenceHeight / 2.0f + fenceHeight / 2.0f;
                fenceWidth = parent.fenceWidth;
                break;
            case DIRECTION.BOTTOM:
                pos.z -= parent.fenceHeight / 2.0f + fenceHeight / 2.0f;
                fenceWidth = parent.fenceWidth;
                break;
        }
        shadowColor = parent.shadowColor;
        shadowimg = parent.shadowImage;
        // Generate runs before parenting. The position is written afterwards as a world position,
        // so parenting cannot shift it.
        Generate();
        
        this.transform.parent = parent.transform;
        // The world height is fixed at -0.999 whatever the fence's own height is.
        pos.y = -0.999f;
        this.transform.position = pos;
    }
    
    private void Generate() {
        if(shadowDirection == DIRECTION.NONE) return;
        
        shadowRenderer = Util.GetOrAddComponent<MeshRenderer>(this.gameObject);
        // Assigning .material gives each shadow its own material, which the sharedMaterial writes
        // at the end then modify.
        shadowRenderer.material = new Material(Shader.Find("Unlit/Transparent Colored (Stencil)"));
        MeshFilter meshFilter = Util.GetOrAddComponent<MeshFilter>(this.gameObject);
        Mesh mesh = new Mesh();
        meshFilter.mesh = mesh;
        
        // Vertexes
        float width = shadowimg.width;
        float height = shadowimg.height;
        List<Vector3> verticles = new List<Vector3>();
        List<int> tris = new List<int>();
        List<Vector2> uvs = new List<Vector2>();
        List<Vector3> normals = new List<Vector3>();
        ushort count = 0;
        
        // verticles
        Util.SetVerticesInfoXZ(new Vector4(-fenceWidth / 2.0f, -fenceHeight / 2.0f, fenceWidth / 2.0f, fenceHeight / 2.0f), verticles, tris, normals, count, 0.0f);
        count += 4;
        
        // UVs
        float vx = 0.0f;
        float vw = width;
        float vh = 0.0f;
        float vy = height;

        Util.SetUVInfo(new Vector4(vx, vh, vw, vy), width, height, uvs);
        
        // The same tiling rule as the fence: image width in tiles. Example: a 64 px shadow texture
        // with 64 px tiles gives 1, so a shadow 4 units long repeats the texture 4 times.
        float tilesizex = width / LFMapComponent.instance.tileWidth;
        float tilesizey = height / LFMapComponent.instance.tileHeight;

        // set informations of vertices and uvs
        mesh.vertices = verticles.ToArray();
        mesh.uv = uvs.ToArray();
        mesh.triangles = tris.ToArray();
        mesh.normals = normals.ToArray();
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
        shadowMesh = mesh;
        
        shadowRenderer.sharedMaterial.mainTexture = shadowimg;
        shadowRenderer.sharedMaterial.color = shadowColor;
        shadowRenderer.sharedMaterial.mainTextureScale = new Vector2(fenceWidth / tilesizex, fenceHeight / tilesizey);
    }
}
