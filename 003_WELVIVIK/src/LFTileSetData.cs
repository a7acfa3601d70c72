/*
 * Serializable settings for one tile or block type: its kind, revive time, block health and
 * damage-frame offsets, animation frames, atlas sprite, projectile pass level, frame time and
 * scale.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

#region Tiledata
[System.Serializable]
public class LFTileSetData
{
    public LFTileSet.Type blockType;

    public int revivetime;
    //블록 타입인 경우만
    public bool isbloken = false;
    //블록 타입인 경우만
    public int blockHP;
    //블록 라이프 차감시 변경되어잇는 타일의 오프셋
    public int blockX;
    public int blockY;
    public int blockWidth;
    public int blockHeight;

    public bool hasbrokenframe;
    public int brokenframeHP = 0;

    public bool isani = false;
    public int aniframe;

    public UIAtlas tileAtlas;
    public string tileAtlasName;
    public string spriteName;

    /// <summary>
    /// Starts at 1, and a separate frame time and scale can be set for each tile.
    /// </summary>
    public int projectilepasslevel = 1;

    public float frametime = 0.1f;

    public float blockscale = 1.0f;
}
#endregion
