/*
 * Keeps a registry of atlases and one LFTileSetData entry for each usable sprite in them.
 * AddTileSet ignores an atlas whose name is already registered. It also skips sprites whose names
 * are longer than two characters and end in "_b", start with "h_" or start with "a_". Every other
 * sprite gets default block data, and that data is flagged as breakable when a sibling sprite
 * named "<name>_b" exists. Lookups match on atlas name and sprite name. UpdateBlockShadowInfo
 * appends the shadow geometry of every child LFTileSet to shared lists and carries the running
 * vertex count through them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///     A root of blocks
/// </summary>
public class LFMapBlockRoot : MonoBehaviour {
    /*****************************************************************/
    //  Attributes
    /*****************************************************************/
    [HideInInspector] public List<UIAtlas> atlasList = new List<UIAtlas>();
    /// <summary>
    /// Holds the sprites of every added atlas.
    /// </summary>
    [HideInInspector] public List<LFTileSetData> tileSetList = new List<LFTileSetData>();

    /*****************************************************************/
    //  Functions
    /*****************************************************************/
    /// <summary>
    ///     Add a tile set to root
    /// </summary>
    /// <param name="atlas">TileSet</param>
    public void AddTileSet(UIAtlas atlas) {
        //Exception
        if (GetAtlas(atlas.name) != null) return;

        //Set spriteLists
        var spriteLists = atlas.spriteList;
        // Names of two characters or fewer skip every filter below and are always added.
        for (var i = 0; i < spriteLists.Count; i++) {
            var spritename = spriteLists[i].name;
            if (spritename.Length > 2) {
                if (spritename.Substring(spritename.Length - 2, 2) == "_b") continue;
                if (spritename.Substring(0, 2) == "h_") continue;
                // Sprites starting with "a_" are logged and skipped, so AddTileSet creates no data
                // entry for them.
                if (IsAniSprite(spritename)) {
                    Debug.Log("Anifile" + GetSpriteName(spritename));
                    continue;
                }
            }

            var data = new LFTileSetData {
                tileAtlas = atlas,
                tileAtlasName = atlas.name,
                spriteName = GetSpriteName(spritename),
                blockType = LFTileSet.Type.DEFAULT,
                blockHP = 0,
                blockX = 0,
                blockY = 0,
                blockWidth = spriteLists[i].width,
                blockHeight = spriteLists[i].height,
                hasbrokenframe = false,
                brokenframeHP = 0
            };
            // Example: when "rock" has a "rock_b" sprite in the same atlas, its entry gets
            // hasbrokenframe true and brokenframeHP 1.
            if (atlas.GetSprite(spriteLists[i].name + "_b") != null) {
                data.hasbrokenframe = true;
                data.brokenframeHP = 1;
            }

            tileSetList.Add(data);
        }

        // The atlas is registered even if every one of its sprites was filtered out.
        atlasList.Add(atlas);
    } //AddTileSet(UIAtlas atlas)

    //a_가 붙은 스프라이트인지
    private bool IsAniSprite(string name) {
        if (name.StartsWith("a_", StringComparison.Ordinal)) return true;
        return false;
    } //IsAniSprite

    private string GetSpriteName(string name) {
        if (!IsAniSprite(name)) return name;
        // Drops the two-character prefix and the last three characters, so "a_tree_01" (length 9)
        // becomes Substring(2, 4), which is "tree". Names shorter than five characters make
        // Substring throw.
        return name.Substring(2, name.Length - 5);
    } //GetSpriteName

    //00~99까지
    private int GetAniSpriteIndex(string name) {
        // Parses the last two characters as an int, so a name that does not end in two digits
        // throws a FormatException.
        var res = name.Substring(name.Length - 2, 2);
        return int.Parse(res);
    } //GetAniSpriteIndex

    /// <summary>
    /// Returns the first atlas whose name matches, or null.
    /// </summary>
    public UIAtlas GetAtlas(string name) {
        for (var i = 0; i < atlasList.Count; i++)
            if (atlasList[i].name == name)
                return atlasList[i];

        return null;
    } //GetAtlas(string name)

    public UIAtlas GetAtlas() {
        if (atlasList.Count > 0) return atlasList[0];

        return null;
    } //GetAtlas()

    /// <summary>
    ///     타일셋을 없앤다.
    /// </summary>
    /// <param name="atlas">타일셋</param>
    public void RemoveTileSet(UIAtlas atlas) {
        // Entries are matched by atlas name, not by atlas reference.
        var tilesets = GetTileSetDatas(atlas.name);
        for (var i = 0; i < tilesets.Count; i++) tileSetList.Remove(tilesets[i]);

        // Only the first atlas with that name is removed. The break also stops the loop from
        // indexing the list after it has shrunk.
        for (var i = 0; i < atlasList.Count; i++)
            if (atlasList[i].name == atlas.name) {
                atlasList.Remove(atlasList[i]);
                break;
            }
    } //RemoveTileSet(UIAtlas atlas)

    public LFTileSetData GetTileSetData(string atlasname, string spritename) {
        // Removes a leading a_ from the name.
        if (spritename.StartsWith("a_", StringComparison.Ordinal)) spritename = spritename.Substring(2);
        for (var i = 0; i < tileSetList.Count; i++)
            if (tileSetList[i].tileAtlasName == atlasname && tileSetList[i].spriteName == spritename)
                return tileSetList[i];

        return null;
    } //GetTileSetData(string atlasname, string spritename)

    /// <summary>
    ///     타일셋을 찾아온다.
    /// </summary>
    /// <param name="atlasname">atlas name</param>
    public List<LFTileSetData> GetTileSetDatas(string atlasname) {
        var list = new List<LFTileSetData>();
        for (var i = 0; i < tileSetList.Count; i++)
            if (tileSetList[i].tileAtlasName == atlasname)
                list.Add(tileSetList[i]);

        return list;
    } //GetTileSetDatas(string atlasname)

    /// <summary>
    ///     모든 타일 리스트를 제거한다..
    /// </summary>
    public void ClearTileSet() {
        atlasList.Clear();
        tileSetList.Clear();
    } //ClearTileSet()

    /// <summary>
    /// The texture of the first child tileset's atlas becomes the renderer's main texture. Each
    /// tileset appends to the lists and returns the new vertex count. With no child tilesets the
    /// texture is left alone and oldcount comes back unchanged.
    /// </summary>
    public ushort UpdateBlockShadowInfo(Renderer renderer, List<Vector3> vertices, List<int> triangles,
        List<Vector3> normals, List<Vector2> uvs, ushort oldcount) {
        //Get Component of All TileSets.
        var tilesets = GetComponentsInChildren<LFTileSet>();
        for (var i = 0; i < tilesets.Length; i++) {
            if (i == 0) renderer.sharedMaterial.mainTexture = tilesets[i].TileAtlas.spriteMaterial.mainTexture;
            oldcount = tilesets[i].UpdateShadowBlockInfo(vertices, triangles, normals, uvs, oldcount);
        }

        return oldcount;
    }
}
