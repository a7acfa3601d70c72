/*
 * Keeps the list of atlas sprites available as decorations and merges every child LFMapDeco into
 * one mesh drawn with the atlas material. SetTileSet registers one LFMapDecoData per atlas sprite,
 * stores the atlas and rebuilds. Generate then walks the child decos, lets each append its quad to
 * shared lists, and writes the result into a single reused Mesh. GetTileSetData and
 * GetTileSetDatas look entries up by atlas name and sprite name. GetMapDecoByPos maps a world
 * position back to the deco whose tile contains it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LFMapDecoRoot : MonoBehaviour
{

    [HideInInspector][SerializeField] public UIAtlas                    decoAtlas = null;
    [HideInInspector][SerializeField] public MeshFilter                 decoMeshFilter = null;
    [HideInInspector][SerializeField] public Mesh                       decoMesh = null;

    [HideInInspector][SerializeField] public List<LFMapDecoData>        tileSetList = new List<LFMapDecoData>();

    // 타일셋 로드
    public void SetTileSet(UIAtlas atlas)
    {
        var spriteList = atlas.spriteList;

        tileSetList.Clear();
        for (int i = 0; i < tileSetList.Count; ++i)
        {
            tileSetList[i].tileAtlas      = atlas;
            tileSetList[i].tileAtlasName  = atlas.name;
        }

        for (int j = 0; j < spriteList.Count; ++j)
        {
            // Skips sprites already registered under the same atlas name and sprite name, so a
            // repeated sprite name yields one entry.
            var tilesetData = GetTileSetData(atlas.name, spriteList[j].name);
            if (tilesetData != null) continue;

            LFMapDecoData data = new LFMapDecoData();
            data.tileAtlas      = atlas;
            data.tileAtlasName  = atlas.name;
            data.spriteName     = spriteList[j].name;

            tileSetList.Add(data);
        }

        this.decoAtlas = atlas;

        Generate();
    }

    // 타일셋 아틀라스 리턴
    public UIAtlas GetAtlas()
    {
        return decoAtlas;
    }

    // 타일셋 제거
    public void RemoveTileSet()
    {
        // Drops the atlas references but keeps the entries and their sprite names, and does not
        // rebuild the mesh.
        decoAtlas = null;
        for (int j = 0; j < tileSetList.Count; ++j)
        {
            tileSetList[j].tileAtlas      = null;
            tileSetList[j].tileAtlasName  = string.Empty;
        }
    }

    // 스프라이트별 타일셋 데이터 리턴
    public LFMapDecoData GetTileSetData(string atlasname, string spritename)
    {
        // Linear search that returns the first match or null.
        for (int i = 0; i < tileSetList.Count; ++i)
        {
            if (tileSetList[i].tileAtlasName == atlasname && tileSetList[i].spriteName == spritename)
                return tileSetList[i];
        }

        return null;
    }

    public List<LFMapDecoData> GetTileSetDatas(string atlasname)
    {
        // Returns a new list, which is empty when nothing matches.
        List<LFMapDecoData> list = new List<LFMapDecoData>();
        for (int i = 0; i < tileSetList.Count; ++i)
        {
            if (tileSetList[i].tileAtlasName == atlasname)
            {
                list.Add(tileSetList[i]);
            }
        }

        return list;
    }

    public void ClearTileSet()
    {
        decoAtlas = null;
        tileSetList.Clear();
        Generate();
    }

    // 지형 타일 업데이트
    public void Generate()
    {
        // Without an atlas there is no material, so nothing is rebuilt and the current mesh is
        // left as it is.
        if (decoAtlas == null) return;

        LFMapDeco[] decoLists = GetComponentsInChildren<LFMapDeco>();

        MeshRenderer meshRenderer = Util.GetOrAddComponent<MeshRenderer>(gameObject);
        if(meshRenderer == null) return;

        decoMeshFilter = Util.GetOrAddComponent<MeshFilter>(gameObject);

        if (meshRenderer == null) return;

        // Reuses the existing mesh, so the filter keeps one instance instead of receiving a new
        // mesh on every rebuild.
        if (decoMesh != null)
        {
            decoMesh.Clear();
        }
        else
        {
            decoMesh = new Mesh();
        }

        decoMeshFilter.mesh = decoMesh;

        meshRenderer.sharedMaterial = decoAtlas.spriteMaterial;

        List<Vector3>   vertices        = new List<Vector3>();
        List<int>       triangles       = new List<int>();
        List<Vector2>   uvs             = new List<Vector2>();
        List<Vector3>   normals         = new List<Vector3>();
        List<Color>     colors          = new List<Color>();

        // Running vertex count threaded through every deco; each one returns it increased by four.
        // When every earlier deco produced geometry, the n-th deco's quad starts at vertex 4 × n.
        ushort numVertices              = 0;
        for (int i = 0; i < decoLists.Length; ++i)
        {
            numVertices = decoLists[i].UpdateBlockInfo(
                    vertices
                  , triangles
                  , normals
                  , uvs
                  , colors
                  , numVertices
            );
        }

        // Vertices are assigned before triangles because Unity rejects triangle indices beyond the
        // current vertex count.
        decoMesh.vertices   = vertices.ToArray();
        decoMesh.uv         = uvs.ToArray();
        decoMesh.triangles  = triangles.ToArray();
        decoMesh.normals    = normals.ToArray();

        decoMesh.RecalculateBounds();
        // Normals are recalculated from the triangles after the list's normals are assigned, so
        // the computed ones are what the mesh ends with.
        decoMesh.RecalculateNormals();
    }

    // 역맵 처리..
    public void OnInverseMap()
    {
    }

    public LFMapDeco GetMapDecoByPos(Vector3 pos)
    {
        var decos = GetComponentsInChildren<LFMapDeco>();

        foreach (var deco in decos)
        {
            // Tests a 1 × 1 square centered on each deco's x and z. A deco at (3, 0, 5) covers x
            // from 2.5 to below 3.5 and z from 4.5 to below 5.5. The first deco in child order
            // wins.
            Vector2 orgin = new Vector2(deco.transform.position.x - 0.5f, deco.transform.position.z - 0.5f);
            Vector2 size = Vector2.one;

            Rect districtBound = new Rect(orgin, size);

            if (districtBound.Contains(new Vector2(pos.x, pos.z)))
            {
                return deco;
            }
        }

        return null;
    }
}
