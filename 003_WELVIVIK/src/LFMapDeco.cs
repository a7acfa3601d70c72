/*
 * Builds one decoration quad in a shared map mesh from an atlas sprite. A deco holds its atlas,
 * atlas name and sprite name, which InitMapDeco copies from an LFMapDecoData. Any change then
 * calls Generate, which rebuilds the whole mesh through the parent LFMapDecoRoot. That root calls
 * UpdateBlockInfo on each child deco in turn, passing shared geometry lists and the running vertex
 * count. Each deco appends four vertices, their UVs and colors, and returns the new count. The
 * sprite size helpers report padded pixel sizes and return 0 when the atlas or sprite is missing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[SelectionBase]
public class LFMapDeco : MonoBehaviour
{
    [HideInInspector][SerializeField] UIAtlas tileAtlas = null;

    public string tileSpriteName;
    public string tileSetName = string.Empty;

    // union bound
    public Vector4 tileBound = Vector4.zero;

    public UIAtlas TileAtlas
    {
        get
        {
            return tileAtlas;
        }
    }

    void Awake()
    {
    }

    public void Generate()
    {
        // Cuts the last four characters whenever the name contains ".png", so "leaf.png" becomes
        // "leaf". The root then redraws every sibling deco, not just this one.
        if (tileSpriteName.Contains(".png")) tileSpriteName = tileSpriteName.Substring(0, tileSpriteName.Length -4);

        LFMapDecoRoot deco = gameObject.GetComponentInParent<LFMapDecoRoot>();
        if (deco != null)
        {
            deco.Generate();
        }
    }

    public void InitMapDeco(LFMapDecoData tileset)
    {
        tileAtlas = tileset.tileAtlas;
        tileSetName = tileset.tileAtlasName;
        tileSpriteName = tileset.spriteName;
        this.Generate();
    }

    public string GetAtlasName()
    {
        if (tileAtlas == null) return string.Empty;
        return tileAtlas.name;
    }

    /// <summary>
    /// Appends this deco's quad after oldcount vertices and returns oldcount + 4. Each early return
    /// hands back oldcount unchanged, so a deco with no tile size, atlas or sprite adds no
    /// geometry.
    /// </summary>
    public ushort UpdateBlockInfo(List<Vector3> vertices, List<int> triangles, List<Vector3> normals, List<Vector2> uvs, List<Color> colors, ushort oldcount)
    {
        if (LFMapComponent.TileWidth <= 0 || LFMapComponent.TileHeight <= 0) return oldcount;

        if (tileAtlas == null) return oldcount;

        if (tileSpriteName.Contains(".png")) tileSpriteName = tileSpriteName.Substring(0, tileSpriteName.Length -4);

        UISpriteData sprite = tileAtlas.GetSprite(tileSpriteName);
        // Falls back to the name with ".png" appended, because the name was stripped just above.
        if (sprite == null)
        {
            sprite = tileAtlas.GetSprite(tileSpriteName + ".png");
            if (sprite == null) return oldcount;
        }

        var tex = tileAtlas.texture;

        float width  = tex.width;
        float height = tex.height;

        float f1x = (sprite.width + ((sprite.hasPadding) ? sprite.paddingLeft + sprite.paddingRight : 0));
        float f1y = (sprite.height + ((sprite.hasPadding) ? sprite.paddingTop + sprite.paddingBottom : 0));

        // Quad corners are in tile units, centered on the tile and inset by the padding. Example:
        // width 32, padding 4 left and right and TileWidth 32 give f1x = 40, d1x = (-20 + 4) / 32
        // = -0.5 and d2x = 0.5.
        float d1x = (-f1x / 2 + ((sprite.hasPadding) ? sprite.paddingLeft : 0)) / LFMapComponent.TileWidth;
        float d1y = (-f1y / 2 + ((sprite.hasPadding) ? sprite.paddingBottom : 0)) / LFMapComponent.TileHeight;
        float d2x = ( f1x / 2 - ((sprite.hasPadding) ? sprite.paddingRight : 0)) / LFMapComponent.TileWidth;
        float d2y = ( f1y / 2 - ((sprite.hasPadding) ? sprite.paddingTop : 0)) / LFMapComponent.TileHeight;

        Vector3 pos = transform.position;

        // Snaps the deco to the integer grid plus the map's tile offset and writes the result back
        // to the transform, so the object moves as a side effect of every rebuild.
        pos.x = Mathf.Floor(pos.x) + LFMapComponent.TileOffestX;
        pos.z = Mathf.Floor(pos.z) + LFMapComponent.TileOffestZ;

        transform.position = pos;

        // 左下
        Util.SetVerticesInfoXZ(new Vector4(pos.x + d1x, pos.z + d1y
                                         , pos.x + d2x, pos.z + d2y)
         , vertices, triangles, normals, oldcount, 0);

        oldcount += 4;

        float x1 = sprite.x;
        // Atlas sprite y is measured from the top, so it is flipped against the texture height; y2
        // lies below y1.
        float y1 = height - sprite.y;
        float x2 = x1 + sprite.width;
        float y2 = y1 - sprite.height;
        Util.SetUVInfo((new Vector4(x1, y2, x2, y1)), width, height, uvs);

        colors.Add(new Color(1, 1, 1));
        colors.Add(new Color(1, 1, 1));
        colors.Add(new Color(1, 1, 1));
        colors.Add(new Color(1, 1, 1));

        // Unlike the quad, the bound covers the full padded size: with f1x = 40 and TileWidth 32
        // it spans -0.625 to 0.625.
        tileBound.x = -f1x / LFMapComponent.TileWidth / 2;
        tileBound.y = -f1y / LFMapComponent.TileHeight / 2;
        tileBound.z =  f1x / LFMapComponent.TileWidth / 2;
        tileBound.w =  f1y / LFMapComponent.TileHeight / 2;
        return oldcount;
    }

    public UISpriteData GetSpriteData()
    {
        if (tileAtlas == null) return null;

        // Looks the name up as stored, without the ".png" fallback that UpdateBlockInfo uses.
        return tileAtlas.GetSprite(tileSpriteName);
    }

    public float GetSpriteWidth(UISpriteData data = null)
    {
        if (data == null)
        {
            data = GetSpriteData();
            if (data == null) return 0f;
        }

        // Padded width in atlas pixels, e.g. 32 + 4 + 4 = 40.
        return data.width + ((data.hasPadding) ? data.paddingLeft + data.paddingRight : 0);
    }

    public float GetSpriteHeight(UISpriteData data = null)
    {
        if (data == null)
        {
            data = GetSpriteData();
            if (data == null) return 0f;
        }

        return data.height + ((data.hasPadding) ? data.paddingTop + data.paddingBottom : 0);
    }
}
