/*
 * Builds one combined shadow mesh from the block tilesets found under the map's LFMapBlockRoot.
 * Afterwards, ChangeUV and ChangeColor patch vertex ranges in place. The UV and color arrays are
 * kept as fields because Unity's mesh getters return copies, so each edit writes the whole array
 * back. Init adds components instead of reusing them, and it has to run before either change
 * method.
 */
using System.Collections.Generic;
using UnityEngine;

public class LFMapBlockShadow : MonoBehaviour {
    private MeshFilter shadowMeshFilter;

    private Mesh shadowMesh;

    private Vector2[] shadowUVS;

    private Color[] shadowVertexColors;

    public void Init(LFMapComponent curmap) {
        var shadowRenderer = gameObject.AddComponent<MeshRenderer>();
        shadowRenderer.material = new Material(Shader.Find("Unlit/Transparent Colored (Stencil)"));

        var meshFilter = gameObject.AddComponent<MeshFilter>();
        var mesh = new Mesh();
        meshFilter.mesh = mesh;

        var verticles = new List<Vector3>();
        var tris = new List<int>();
        var uvs = new List<Vector2>();
        var normals = new List<Vector3>();
        ushort count = 0;
        var blockRoot = curmap.GetComponentInChildren<LFMapBlockRoot>();
        if (blockRoot != null) count = blockRoot.UpdateBlockShadowInfo(shadowRenderer, verticles, tris, normals, uvs, count);

        // Every vertex starts opaque white, so only the material color set below tints the shadow
        // until ChangeColor is called.
        shadowVertexColors = new Color[count];
        for (var i = 0; i < count; i++) shadowVertexColors[i] = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        mesh.vertices = verticles.ToArray();
        shadowUVS = uvs.ToArray();
        mesh.uv = shadowUVS;
        mesh.triangles = tris.ToArray();
        mesh.normals = normals.ToArray();
        mesh.colors = shadowVertexColors;
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
        shadowMesh = mesh;

        shadowRenderer.material.color = curmap.shadowColor;
    }

    /// <summary>
    /// Writes uvs starting at index and silently drops any entries past the end of the array.
    /// </summary>
    public void ChangeUV(Vector2[] uvs, int index) {
        for (var i = 0; i < uvs.Length; i++)
            if (shadowUVS.Length > index + i)
                shadowUVS[index + i] = uvs[i];

        shadowMesh.uv = shadowUVS;
    }

    public void ChangeColor(Color color, int count, int index) {
        // Nothing bounds-checks this, so index plus count has to stay within the vertex count or
        // an IndexOutOfRangeException is thrown.
        for (var i = 0; i < count; i++) shadowVertexColors[index + i] = color;

        shadowMesh.colors = shadowVertexColors;
    }
}
