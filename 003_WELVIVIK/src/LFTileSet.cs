/*
 * Builds and runs one map block drawn as a flat sprite quad taken from a UI atlas. InitTileSet
 * copies the tile data, UpdateMeshInfo builds the normal, broken and animation-frame meshes plus a
 * trigger collider, and UpdateOrderInfo then sets draw ordering from the bounds those meshes
 * produced. At runtime a breakable block loses HP in OnHitedBlock, where only the local player's
 * own process changes HP and reports it to the server. OnChangeBlockHP then swaps in the broken
 * mesh or hides the block, and Update counts down revival and steps animation frames. Transparency
 * blocks instead fade while actors the local player cannot attack stand inside them. The block
 * also appends quads to shared block and shadow geometry and remembers its shadow vertex index so
 * later UV and alpha changes reach its own shadow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;

public class LFTileSet : MonoBehaviour
{
    /// <summary>
    /// Supplies sprite data, texture size and material; UpdateMeshInfo does nothing while it is
    /// null, and GetAtlasName then returns an empty string.
    /// </summary>
    [HideInInspector][SerializeField] UIAtlas tileAtlas;                            //반드시 material의 texture와 같은 텍스쳐 위치의 아틀라스가 지정되어야 한다.
    [HideInInspector][SerializeField] public string  tileSpriteName;                          //squareTileAtlas의 스프라이트 이름
    [HideInInspector][SerializeField] public MeshFilter tileMeshFilter;
    /// <summary>
    /// The mesh currently shown; in animated mode it is reassigned to the current frame from
    /// aniTileMeshs, so transparency colors and shadow UVs follow the visible frame.
    /// </summary>
    [HideInInspector][SerializeField] public Mesh tileMesh;
    /// <summary>
    /// Built only when hasBrokenFrame is set, from the sprite named tileSpriteName + "_b1"; shown
    /// once HP falls below brokenframeHP.
    /// </summary>
    [HideInInspector][SerializeField] public Mesh brokenTileMesh;
    /// <summary>
    /// One mesh per animation frame whose sprite exists; element 0 is frame 1.
    /// </summary>
    [HideInInspector][SerializeField] public List<Mesh> aniTileMeshs;
    
    /// <summary>
    /// Identifies this block in the HP, revive and disable messages sent through LFNetworkManager.
    /// </summary>
    public int uniqueID;
    public Type blockType;
    public bool isBrokenBlock;
    public float reviveTime;
    /// <summary>
    /// Maximum HP; curBlockHP is reset to it in Awake and on revive.
    /// </summary>
    public int blockHP;
    private int curBlockHP;
    /// <summary>
    /// Sprite quad rectangle in local tile units as (left, bottom, right, top), written by
    /// UpdateMesh and read for the trigger collider and the order offset.
    /// </summary>
    public Vector4 tileBound = Vector4.zero;
    public string tileSetName = string.Empty;
    /// <summary>
    /// IsHitBlock lets a projectile through when its pass level is at least this value; with the
    /// default 1, level 0 is stopped and level 1 passes.
    /// </summary>
    public int projectilePassLevel = 1;
    /// <summary>
    /// Block footprint in tile units as (left, bottom, right, top), computed in InitTileSet and
    /// used for the shared block geometry and the nav obstacle size.
    /// </summary>
    public Vector4 blockBound = Vector4.zero;
    /// <summary>
    /// World position captured in Awake; SetOrgPosition restores its x and z after a hit shake.
    /// </summary>
    private Vector3 orgPosition = Vector3.zero;

    /// <summary>
    /// Set once HP reaches zero in OnHitedBlock; while true, hits are ignored and Update runs the
    /// revive countdown.
    /// </summary>
    private bool brokened;
    private float curReviveTime;

    [HideInInspector][SerializeField] bool hasBrokenFrame;

    public int brokenframeHP; // hasBrokenFrame && userFrameHP(HP Frame)은 브로큰 프레임용
    public bool isani;
    public int aniframe;
    public float frametime = 0.1f;
	/// <summary>
	/// One-based frame number, matching the two-digit suffix of the animation sprite names.
	/// </summary>
	protected int curframeindex = 1;
	protected float curframetime = 0f;

   

    // 블럭 스케일
    public float blockscale = 1.0f;
    // 이미지 띄우는 floating 값
    public float offsetY = 0.0f;

    /// <summary>
    /// Last transparency state applied; SetTransparency skips repeats, and UpdateAniFrame reapplies
    /// the matching colors to each new frame mesh.
    /// </summary>
    protected bool oldTransparencyFlag;

    /// <summary>
    /// Four vertex colors, one per quad corner; alpha 0.3 while see-through, 1.0 otherwise.
    /// </summary>
    private List<Color> flagOnColor;
    private List<Color> flagOffColor;

    /// <summary>
    /// Actors currently inside a transparency block's trigger; the block stays faded until the last
    /// one leaves.
    /// </summary>
    private List<LFActor> enterActorList = new List<LFActor>();
    private Coroutine hitEffectCoroutine = null;

    protected LFEffectResourceRoot  brokenEffect = null;

    /// <summary>
    /// First vertex of this block's quad in the shared shadow mesh, set by UpdateShadowBlockInfo;
    /// the ChangeUV and ChangeColor calls rely on it, so UpdateShadowBlockInfo has to run before
    /// them.
    /// </summary>
    private int shadowVertexIndex;

    public UIAtlas TileAtlas
    {
        get { return tileAtlas; }
    }

    /// <summary>
    /// Resets runtime state from serialized values: HP, break and revive state, animation counters
    /// and the original position.
    /// </summary>
    void Awake()
    {
        flagOnColor = new List<Color>();
        flagOnColor.Add(new Color(1.0f, 1.0f, 1.0f, 0.3f));
        flagOnColor.Add(new Color(1.0f, 1.0f, 1.0f, 0.3f));
        flagOnColor.Add(new Color(1.0f, 1.0f, 1.0f, 0.3f));
        flagOnColor.Add(new Color(1.0f, 1.0f, 1.0f, 0.3f));

        flagOffColor = new List<Color>();
        flagOffColor.Add(new Color(1.0f, 1.0f, 1.0f, 1.0f));
        flagOffColor.Add(new Color(1.0f, 1.0f, 1.0f, 1.0f));
        flagOffColor.Add(new Color(1.0f, 1.0f, 1.0f, 1.0f));
        flagOffColor.Add(new Color(1.0f, 1.0f, 1.0f, 1.0f));

        curBlockHP = blockHP;
        brokened = false;
        curReviveTime = 0;

        // For example blockHP 5 with brokenframeHP 8 becomes 5, so the broken frame can still
        // appear.
        brokenframeHP = Mathf.Min(blockHP, brokenframeHP); // HP 보다 큰값이 들어오면 

        if (tileMeshFilter != null && tileMesh != null)
        {
            // 에디터시에 메쉬에 regenertate 해서 다시 할당해줌
            tileMeshFilter.sharedMesh = tileMesh;
        }
        orgPosition = transform.position;
        curframetime = 0f;
        curframeindex = 1;
        if (blockType == Type.TRANSPARENCY)
        {
            // Inside this branch the padding is always 1, so the trigger is one unit wider than
            // the sprite; the 1000-unit height catches actors at any height, e.g. tileBound x -1
            // to z 1 gives a width of 3.
            float widthPadding = blockType == Type.TRANSPARENCY ? 1.0f : 0.0f;
            BoxCollider boxCollider = GetComponent<BoxCollider>();
            if (boxCollider != null)
            {
                boxCollider.size = new Vector3(tileBound.z - tileBound.x + widthPadding, 1000.0f, tileBound.w - tileBound.y);
                boxCollider.center = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Returns at once when tile dimensions are not positive, because every bound below divides by
    /// them.
    /// </summary>
    public void InitTileSet(LFTileSetData tileset)
    {
        if (LFMapComponent.TileWidth <= 0 || LFMapComponent.TileHeight <= 0)
        {
            return;
        }

        tileAtlas = tileset.tileAtlas;
        tileSpriteName = tileset.spriteName;
        // Produces "atlas_sprite"; with no atlas the name starts with an underscore.
        tileSetName = GetAtlasName() + "_" + tileSpriteName;
        blockType = tileset.blockType;
        projectilePassLevel = tileset.projectilepasslevel;
        reviveTime = tileset.revivetime;
        hasBrokenFrame = tileset.hasbrokenframe;
        brokenframeHP = tileset.brokenframeHP;

        isani = tileset.isani;
        aniframe = tileset.aniframe;
        frametime = tileset.frametime;

        blockscale = tileset.blockscale;
        // UpdateMeshInfo must run before UpdateOrderInfo, which reads the tileBound it writes;
        // blockscale is set first because UpdateOrderInfo scales by it.
        UpdateMeshInfo();
        UpdateOrderInfo();

        float width = tileset.blockWidth;
        float height = tileset.blockHeight;
        // Converts the pixel center and size to tile units: blockX 64, width 32 and TileWidth 32
        // give x = (64 - 16) / 32 = 1.5 and z = 1.5 + 1 = 2.5.
        blockBound.x = (tileset.blockX - width / 2) / LFMapComponent.TileWidth;
        blockBound.y = (tileset.blockY - height / 2) / LFMapComponent.TileHeight;
        blockBound.z = blockBound.x + width / LFMapComponent.TileWidth;
        blockBound.w = blockBound.y + height / LFMapComponent.TileHeight;

        isBrokenBlock = tileset.isbloken;
        blockHP = tileset.blockHP;

        this.gameObject.transform.localScale = Vector3.one * tileset.blockscale;
        // Only breakable default blocks get a carving box obstacle, which ShowBlock disables when
        // the block breaks so paths reopen; any other block loses an existing obstacle.
        if (blockType == Type.DEFAULT && isBrokenBlock == true)
        {
            UnityEngine.AI.NavMeshObstacle navMeshObstacle = Util.GetOrAddComponent<UnityEngine.AI.NavMeshObstacle>(transform);
            if (navMeshObstacle != null)
            {
                navMeshObstacle.carving = true;
                navMeshObstacle.carveOnlyStationary = false;
                navMeshObstacle.carvingMoveThreshold = 0.5f;
                navMeshObstacle.carvingTimeToStationary = 0.5f;
                navMeshObstacle.shape = UnityEngine.AI.NavMeshObstacleShape.Box;
                navMeshObstacle.center = Vector3.zero;
                // Footprint size from blockBound, with the camera distance as height.
                navMeshObstacle.size = new Vector3(blockBound.z - blockBound.x, LFSYSTEMCONST.mainCameraDistance, blockBound.w - blockBound.y);
            }
        }
        else if (GetComponent<UnityEngine.AI.NavMeshObstacle>() != null)
        {
            DestroyImmediate(GetComponent<UnityEngine.AI.NavMeshObstacle>());
        }
    }

    public string GetAtlasName()
    {
        if (tileAtlas == null)
        {
            return string.Empty;
        }
        return tileAtlas.name;
    }

    /// <summary>
    /// Builds one quad for a sprite, centered on the object, with the padding trimmed from the
    /// drawn area. For a 64x64 sprite without padding and 32-unit tiles: offsetY = 64/2/2/32 = 0.5,
    /// left -1, right 1, bottom -0.5, top 1.5, and tileBound becomes (-1, -0.5, 1, 1.5).
    /// </summary>
    void UpdateMesh(UISpriteData sdata, Mesh mesh, bool setbound = true)
    {
        if (LFMapComponent.TileWidth <= 0 || LFMapComponent.TileHeight <= 0)
        {
            return;
        }

        List<Vector3> vertices = new List<Vector3>();
        List<int> triangles = new List<int>();
        List<Vector2> uvs = new List<Vector2>();
        List<Vector3> normals = new List<Vector3>();
        List<Color> colors = new List<Color>();

        ushort oldcount = 0;

        float texturewidth = tileAtlas.texture.width;
        float textureheight = tileAtlas.texture.height;

        float width = sdata.width + (sdata.hasPadding ? sdata.paddingLeft + sdata.paddingRight : 0f);
        float height = sdata.height + (sdata.hasPadding ? sdata.paddingTop + sdata.paddingBottom : 0f);

        // A quarter of the padded height in tile units, so the quad spans from a quarter height
        // below center to three quarters above; each call overwrites the field, and
        // UpdateBlockInfo later uses that value.
        offsetY = height/2 / 2 / LFMapComponent.TileHeight;

        float left = -(width / 2.0f) + (sdata.hasPadding ? sdata.paddingLeft : 0f);
        left /= LFMapComponent.TileWidth;
        float bottom = -(height / 2.0f) + (sdata.hasPadding ? sdata.paddingBottom : 0f);
        bottom /= LFMapComponent.TileHeight;
        bottom = bottom + offsetY;
        float right = (width / 2.0f) - (sdata.hasPadding ? sdata.paddingRight : 0f);
        right /= LFMapComponent.TileWidth;
        float top = (height / 2.0f) - (sdata.hasPadding ? sdata.paddingTop : 0f);
        top /= LFMapComponent.TileHeight;
        top = top + offsetY;

        Util.SetVerticesInfoXZ(new Vector4(left, bottom, right, top), vertices, triangles, normals, oldcount, 0.0f);
        oldcount += 4;

        // Atlas y runs down from the top of the texture, so v1 is the sprite's top edge flipped
        // into bottom-up space and v2 lies one sprite height below it; the unpadded size is used
        // here.
        float u1 = sdata.x;
        float v1 = textureheight - sdata.y;
        float u2 = u1 + sdata.width;
        float v2 = v1 - sdata.height;

        Util.SetUVInfo(new Vector4(u1, v2, u2, v1), texturewidth, textureheight, uvs);

        colors.Add(new Color(1.0f, 1.0f, 1.0f, 1.0f));
        colors.Add(new Color(1.0f, 1.0f, 1.0f, 1.0f));
        colors.Add(new Color(1.0f, 1.0f, 1.0f, 1.0f));
        colors.Add(new Color(1.0f, 1.0f, 1.0f, 1.0f));

        mesh.vertices = vertices.ToArray();
        mesh.uv = uvs.ToArray();
        mesh.triangles = triangles.ToArray();
        mesh.normals = normals.ToArray();
        mesh.colors = colors.ToArray();

        // Broken meshes and animation frames after the first pass false, so the bounds always come
        // from the main sprite; the padded full size is used, not the trimmed quad.
        if (setbound)
        {
            tileBound.x = -width / LFMapComponent.TileWidth / 2.0f;
            tileBound.y = -height / LFMapComponent.TileHeight / 2.0f + offsetY;
            tileBound.z = width / LFMapComponent.TileWidth / 2.0f;
            tileBound.w = height / LFMapComponent.TileHeight / 2.0f + offsetY;
        }
    }

    /// <summary>
    /// Detaches the material and meshes from the renderer, filter and collider, forgets the mesh
    /// references and zeroes tileBound; UpdateMeshInfo calls it before rebuilding.
    /// </summary>
    public void ClearMeshInfo()
    {
        MeshRenderer renderer = GetComponent<MeshRenderer>();
        if (renderer != null)
        {
            renderer.material = null;
            renderer.sharedMaterial = null;
        }

        tileMeshFilter = null;
        tileMesh = null;
        brokenTileMesh = null;

        MeshFilter mf = GetComponent<MeshFilter>();
        if (mf != null)
        {
            mf.sharedMesh = null;
            mf.mesh = null;
            mf = null;
        }

        if (aniTileMeshs != null)
        {
            aniTileMeshs.Clear();
            aniTileMeshs = null;
        }

        MeshCollider meshCollider = GetComponent<MeshCollider>();
        if (meshCollider != null)
        {
            meshCollider.sharedMesh = null;
        }

        tileBound = Vector4.zero;
    }

    // 현재 frame와 같은 이미지를 리턴한다. 리턴 부분에 다른 이미지하면 바뀐다.
    private UISpriteData GetAniSpriteData(int index = 1)
    {
        if (isani == false)
        {
            return tileAtlas.GetSprite(tileSpriteName);
        }
        if (index <= 1 || index > aniframe)
        {
            return tileAtlas.GetSprite("a_" + tileSpriteName + "_01");
        }
        return tileAtlas.GetSprite("a_" + tileSpriteName + "_" + index.ToString("D2"));
    }

    //하첨조절, 한번만 쓰자
    public void UpdateMeshInfo()
    {
        if (tileAtlas == null)
        {
            return;
        }

        MeshRenderer lrenderer = GetComponent<MeshRenderer>();
        if (lrenderer == null)
        {
            lrenderer = gameObject.AddComponent<MeshRenderer>();
            if (lrenderer == null)
            {
                return;
            }
        }

        // ClearMeshInfo nulls tileMeshFilter, so it is fetched again below.
        ClearMeshInfo();

        tileMeshFilter = GetComponent<MeshFilter>();
        if (tileMeshFilter == null)
        {
            tileMeshFilter = gameObject.AddComponent<MeshFilter>();
            if (tileMeshFilter == null)
            {
                return;
            }
        }

        tileMeshFilter.mesh = null;
        tileMeshFilter.sharedMesh = null;

        lrenderer.sharedMaterial = tileAtlas.spriteMaterial;
        lrenderer.receiveShadows = false;
        lrenderer.shadowCastingMode = ShadowCastingMode.Off;
        lrenderer.lightProbeUsage = LightProbeUsage.Off;
        lrenderer.reflectionProbeUsage = ReflectionProbeUsage.Off;
        lrenderer.motionVectorGenerationMode = MotionVectorGenerationMode.Camera;

        if (!isani)
        {
            UISpriteData sdata = tileAtlas.GetSprite(tileSpriteName);
            if (sdata == null)
            {
                return;
            }
            tileMesh = new Mesh();
            if (tileMesh == null)
            {
                return;
            }
            UpdateMesh(sdata, tileMesh);
            tileMeshFilter.sharedMesh = tileMesh;

            // If the broken sprite is missing, the method returns here and skips the collider
            // setup at the end.
            if (hasBrokenFrame)
            {
                UISpriteData brokensdata = tileAtlas.GetSprite(tileSpriteName + "_b1");
                if (brokensdata == null)
                {
                    return;
                }
                brokenTileMesh = new Mesh();
                if (brokenTileMesh != null)
                {
                    UpdateMesh(brokensdata, brokenTileMesh, false);
                }
            }
        }
        else
        {
            aniTileMeshs = new List<Mesh>();

            // Frames whose sprite is missing are skipped, so the list holds only frames that
            // exist; only the first frame writes tileBound.
            for (int i = 0; i < aniframe; i++)
            {
                UISpriteData sdata = GetAniSpriteData(i + 1);
                if (sdata == null)
                {
                    continue;
                }
                Mesh lmesh = new Mesh();
                UpdateMesh(sdata, lmesh, i == 0);
                aniTileMeshs.Add(lmesh);
            }

            // The first frame is shown until UpdateAniFrame advances it.
            tileMesh = aniTileMeshs[0];
            tileMeshFilter.sharedMesh = tileMesh;
        }

        // Trigger box covering tileBound: with (-1, -0.5, 1, 1.5) it has size (2, 1000, 2) and
        // center (0, 0, 0.5).
        BoxCollider b = Util.GetOrAddComponent<BoxCollider>(transform);
        if (b != null)
        {
            b.size = new Vector3(tileBound.z - tileBound.x, 1000, tileBound.w - tileBound.y); //감지용
            b.center = new Vector3(tileBound.x + b.size.x / 2.0f, 0f, tileBound.y + b.size.z / 2.0f);
            b.isTrigger = true;
        }
    }

    /// <summary>
    /// Marks the order component as a transparency or a block type and sets its z check offset to
    /// the scaled bottom edge, e.g. tileBound.y -0.5 with blockscale 2 gives -1.
    /// </summary>
    public void UpdateOrderInfo()
    {
        LFMapOrderComponent orderComponent = GetComponent<LFMapOrderComponent>();
        if (orderComponent == null)
        {
            orderComponent = gameObject.AddComponent<LFMapOrderComponent>();
        }
        if (blockType == Type.TRANSPARENCY)
        {
            orderComponent.componentType = LFMapOrderComponent.Type.TRANSPARENCY;
        }
        else
        {
            orderComponent.componentType = LFMapOrderComponent.Type.BLOCK;
        }

        orderComponent.checkOffset = Vector3.zero;
        orderComponent.checkOffset.z = tileBound.y * blockscale;
    }

    /// <summary>
    /// Appends this block's footprint quad at its world position to the caller's shared lists and
    /// returns the next vertex index; transparency blocks and breakable default blocks add nothing.
    /// With position (10, 0, 5), blockBound (-0.5, -0.5, 0.5, 0.5) and offsetY 0.5, the rectangle
    /// is (9.5, 5, 10.5, 6), with z mirrored about the position.
    /// </summary>
    public ushort UpdateBlockInfo(List<Vector3> vertices, List<int> triangles, List<Vector3> normals, List<Vector2> uvs, ushort oldcount)
    {
        if (blockType == Type.TRANSPARENCY)
        {
            return oldcount;
        }
        if (blockType == Type.DEFAULT && isBrokenBlock == true)
        {
            return oldcount;
        }

        Vector3 pos = transform.position;
        Util.SetVerticesInfoXZ(new Vector4(pos.x + blockBound.x, pos.z - blockBound.w + offsetY, pos.x + blockBound.z, pos.z - blockBound.y + offsetY), vertices, triangles, normals, oldcount);
        oldcount += 4;
        Util.SetUVInfo(new Vector4(0.0f, 0.0f, 1.0f, 1.0f), 1.0f, 1.0f, uvs);

        return oldcount;
    }

    public UISpriteData GetSpriteData()
    {
        if (tileAtlas == null)
        {
            return null;
        }
        return tileAtlas.GetSprite(tileSpriteName);
    }

    /// <summary>
    /// Returns the padded sprite width, or 0 when no sprite data is found; GetSpriteHeight works
    /// the same way for height.
    /// </summary>
    public float GetSpriteWidth(UISpriteData data = null)
    {
        if (data == null)
        {
            data = GetSpriteData();
            if (data == null)
            {
                return 0;
            }
        }
        return (data.width + (data.hasPadding ? data.paddingLeft + data.paddingRight : 0f));
    }
    public float GetSpriteHeight(UISpriteData data = null)
    {
        if (data == null)
        {
            data = GetSpriteData();
            if (data == null)
            {
                return 0;
            }
        }
        return (data.height + (data.hasPadding ? data.paddingTop + data.paddingBottom : 0f));
    }

    /// <summary>
    /// Applies the four see-through or opaque colors to the main mesh and the broken mesh, doing
    /// nothing when the state is unchanged.
    /// </summary>
    public void SetTransparency(bool flag)
    {
        if (tileMesh == null)
        {
            return;
        }
        if (oldTransparencyFlag == flag)
        {
            return;
        }
        List<Color> colors = flag ? flagOnColor : flagOffColor;
        tileMesh.SetColors(colors);
        if (brokenTileMesh != null)
        {
            brokenTileMesh.SetColors(colors);
        }

        oldTransparencyFlag = flag;
    }

    /// <summary>
    /// A projectile passes a broken block, any transparency block, and any block whose pass level
    /// it meets; only the remaining case counts as a hit.
    /// </summary>
    public bool IsHitBlock(int passlevel)
    {
        if (brokened == true)
        {
            return false;
        }
        if (blockType == Type.TRANSPARENCY)
        {
            return false;
        }
        if (passlevel >= projectilePassLevel)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Only breakable blocks that are not broken react. The shake plays whenever the hit leaves HP
    /// above zero, but HP is changed, sent and applied only by the local player's own process. From
    /// HP 3, damage 1 shakes and leaves 2; damage 3 skips the shake, sets HP to 0, marks the block
    /// broken and hides it.
    /// </summary>
    public void OnHitedBlock(int damage, LFActor hitter)
    {
        if (isBrokenBlock == false)
        {
            return;
        }
        if (brokened == true)
        {
            return;
        }

        if ((curBlockHP - damage) > 0)
        {
            if (hitEffectCoroutine != null)
            {
                StopCoroutine(hitEffectCoroutine);
            }
            // Resets x and z before a new shake so an interrupted tween cannot leave the block
            // offset.
            SetOrgPosition();
            hitEffectCoroutine = StartCoroutine(HitEffectCoroutine(0.04f));
        }

        // 서버에 보내는 건 클라이언트 중 하나만 맡아서 보낸다. 싱글 Actor
        // 내가 하는 요청이 아니면 서버에 보내지 않는다.

        LFPlayer myPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
        if (myPlayer == null)
        {
            return;
        }
        if (myPlayer.IsProcessIsMine() == false)
        {
            return;
        }

        curBlockHP -= damage;
        if (curBlockHP <= 0)
        {
            brokened = true;
        }

        Singleton<LFNetworkManager>.Instance.SendChangeBlockHP(uniqueID, curBlockHP, damage);

        OnChangeBlockHP(curBlockHP);
    }

    /// <summary>
    /// Sets HP directly; at zero or below the block is hidden, otherwise the broken mesh replaces
    /// the current one once HP drops below brokenframeHP, e.g. with brokenframeHP 2, HP 2 keeps the
    /// normal image and HP 1 switches.
    /// </summary>
    public void OnChangeBlockHP(int hp)
    {
        curBlockHP = hp;
        if (curBlockHP <= 0)
        {
            ShowBlock(false);
        }
        else
        {
            // brokenframeHP 기준으로 이미지 변경
            if (hasBrokenFrame == true && brokenTileMesh != null && brokenframeHP > curBlockHP)
            {
                tileMeshFilter.sharedMesh = brokenTileMesh;
            }
        }
    }

    /// <summary>
    /// Tweens the block 0.2 forward in z and back, each leg taking half the duration (0.02 s each
    /// for 0.04), then clears the handle so the next hit knows no shake is running.
    /// </summary>
    IEnumerator HitEffectCoroutine(float duration)
    {
        Vector3 pos = transform.localPosition;
        pos.z += 0.2f;

        TweenPosition.Begin(gameObject, duration / 2, pos);
        yield return new WaitForSeconds(duration / 2);
        pos.z -= 0.2f;
        TweenPosition.Begin(gameObject, duration / 2, pos);
        yield return new WaitForSeconds(duration / 2);
        hitEffectCoroutine = null;
    }

    /// <summary>
    /// Fades all four vertex alphas in or out over the duration, enabling the renderer before a
    /// fade-in and disabling it after a fade-out. With duration 0.2 and 0.05 s frames, alpha steps
    /// 0.25, 0.5, 0.75, 1; a zero duration skips the fade.
    /// </summary>
    IEnumerator VisibleEffectCoroutine(bool flag, float duration)
    {
        float curtime = 0;
        if (flag == true)
        {
            if (GetComponent<MeshRenderer>() != null)
            {
                GetComponent<MeshRenderer>().enabled = true;
            }
        }

        while (curtime < duration && duration > 0)
        {
            curtime += Time.deltaTime;
            float alpha = curtime / duration;

            if (tileMesh != null)
            {
                List<Color> colors = new List<Color>();
                colors.Add(new Color(1.0f, 1.0f, 1.0f, flag ? alpha : (1.0f - alpha)));
                colors.Add(new Color(1.0f, 1.0f, 1.0f, flag ? alpha : (1.0f - alpha)));
                colors.Add(new Color(1.0f, 1.0f, 1.0f, flag ? alpha : (1.0f - alpha)));
                colors.Add(new Color(1.0f, 1.0f, 1.0f, flag ? alpha : (1.0f - alpha)));
                tileMesh.SetColors(colors);
                if (brokenTileMesh != null)
                {
                    brokenTileMesh.SetColors(colors);
                }
            }
            yield return null;
        }

        if (flag == false)
        {
            if (GetComponent<MeshRenderer>() != null)
            {
                GetComponent<MeshRenderer>().enabled = false;
            }
        }
    }

    /// <summary>
    /// A reviveTime of 0 or less leaves a broken block broken.
    /// </summary>
    void Update()
    {
        if(gameObject.activeSelf == false)
        {
            return;
        }
        if (brokened == true && reviveTime > 0)
        {
            curReviveTime += Time.deltaTime;
            if (curReviveTime >= reviveTime)
            {
                Revive();
            }
        }
        UpdateAniFrame();
    }

    /// <summary>
    /// Subtracting frametime instead of resetting keeps the leftover time, so frames stay on pace;
    /// with aniframe 3 the index runs 1, 2, 3, 1.
    /// </summary>
    void UpdateAniFrame()
    {
        if (isani == false || aniTileMeshs.Count <= 1)
        {
            return;
        }

        if (LFMapComponent.instance == null)
        {
            return;
        }

        curframetime += Time.deltaTime;

        if (curframetime < frametime)
        {
            return;
        }
        curframetime -= frametime;

        curframeindex += 1;
        if (curframeindex > aniframe)
        {
            curframeindex = 1;
        }
        Mesh lmesh = aniTileMeshs[curframeindex - 1];
        if (lmesh == null)
        {
            return;
        }

        tileMesh = lmesh;
        tileMesh.SetColors(oldTransparencyFlag ? flagOnColor : flagOffColor);
		tileMeshFilter.sharedMesh = tileMesh;

        // Keeps this block's shadow quad showing the same frame.
        LFMapComponent.instance.BlockShadow.ChangeUV(tileMesh.uv, shadowVertexIndex);
    }

    /// <summary>
    /// Enables or disables the obstacle and collider and sets shadow alpha to 1 or 0. It removes
    /// any earlier break effect, spawns the map's break effect when hiding and the effect name is
    /// not empty, then fades the mesh over 0.2 s.
    /// </summary>
    void ShowBlock(bool flag)
    {
        if (GetComponent<UnityEngine.AI.NavMeshObstacle>() != null)
        {
            GetComponent<UnityEngine.AI.NavMeshObstacle>().enabled = flag;
        }
        if (GetComponent<BoxCollider>() != null)
        {
            GetComponent<BoxCollider>().enabled = flag;
        }
        ChangeBlockAlphaShadow(flag ? 1 : 0);

        if (brokenEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(brokenEffect.gameObject);
        }
        brokenEffect = null;
        if (flag == false && LFMapComponent.instance.brokenBlockEffectName.Length > 0)
        {
            Vector3 effectpos = transform.position;
            // In inverse view the effect is placed 0.5 lower in z.
            if (LFDataManager.systemInfo.enableInverse == true && LFGameManager.Instance.isInverseView)
            {
                effectpos.z -= 0.5f;
            }
            GameObject effectobj = LFGameManager.EffectPrefabs.CreateGameObject(LFMapComponent.instance.brokenBlockEffectName, effectpos, Vector3.zero, 2.0f);
            if (effectobj != null)
            {
                brokenEffect = effectobj.GetComponent<LFEffectResourceRoot>();
            }
        }

        StartCoroutine(VisibleEffectCoroutine(flag, 0.2f));
    }

    /// <summary>
    /// Tells the server first, then applies the revive locally.
    /// </summary>
    void Revive()
    {
        Singleton<LFNetworkManager>.Instance.SendReviveBlock(uniqueID);
        OnRevive();
    }

    /// <summary>
    /// Shows the block again, restores tileMesh in the filter in place of a broken mesh, refills HP
    /// and clears the broken state and revive timer.
    /// </summary>
    public void OnRevive()
    {
        ShowBlock(true);

        tileMeshFilter.sharedMesh = tileMesh;
        curReviveTime = 0.0f;
        curBlockHP = blockHP;
        brokened = false;

        SetOrgPosition();
    }

    public void DisableBlock()
    {
        Singleton<LFNetworkManager>.Instance.SendDisableBlock(uniqueID);
        OnDisableBlock();
    }

    /// <summary>
    /// The shadow is hidden first because the shared shadow mesh is not part of this object and
    /// stays visible after deactivation.
    /// </summary>
    public void OnDisableBlock()
    {
        ChangeBlockAlphaShadow(0);

        gameObject.SetActive(false);
    }

    private void SetOrgPosition()
    {
        Vector3 pos = transform.position;
        pos.x = orgPosition.x;
        pos.z = orgPosition.z;
        transform.position = pos;
    }

    /// <summary>
    /// Appends a skewed copy of tileMesh's first four vertices, scaled by blockscale, to the shared
    /// shadow lists, with two triangles (0,1,2) and (2,1,3) and the mesh's own UVs. Vertices 0 and
    /// 1 shift -0.3 in x and 2 and 3 shift +0.1 in normal view (-0.1 and +0.3 inverse); inverse
    /// view also moves everything 1.4 in z. tileMesh must exist with at least four vertices.
    /// </summary>
    public ushort UpdateShadowBlockInfo(List<Vector3> vertices, List<int> triangles, List<Vector3> normals, List<Vector2> uvs, ushort oldcount)
    {
        Vector3 pos = transform.position;

        bool isBackground = false;
        if(LFDataManager.systemInfo.enableInverse && LFGameManager.Instance.isInverseView)
        {
            isBackground = true;
        }

        Vector3[] blockVerticies = tileMesh.vertices;
        Vector2[] blockUVs = tileMesh.uv;

        float offsetX = isBackground ? -0.1f : -0.3f;
        float offsetZ = -0.2f + (isBackground ? 1.4f : 0.0f);

        float offsetX2 = isBackground ? 0.3f : 0.1f;
        // Vertices 1 and 3 move back by half the z gap between the first two vertices, scaled,
        // which shears the copy into a shadow shape.
        float offsetZ2 = -(blockVerticies[1].z - blockVerticies[0].z) / 2 * blockscale + (isBackground ? 1.4f : 0.0f);

        vertices.Add(blockVerticies[0] * blockscale + new Vector3(pos.x + offsetX, 0.0f, pos.z + offsetZ));
        vertices.Add(blockVerticies[1] * blockscale + new Vector3(pos.x + offsetX, 0.0f, pos.z + offsetZ2));
        vertices.Add(blockVerticies[2] * blockscale + new Vector3(pos.x + offsetX2, 0.0f, pos.z + offsetZ));
        vertices.Add(blockVerticies[3] * blockscale + new Vector3(pos.x + offsetX2, 0.0f, pos.z + offsetZ2));

        triangles.Add(oldcount);
        triangles.Add(oldcount + 1);
        triangles.Add(oldcount + 2);
        triangles.Add(oldcount + 2);
        triangles.Add(oldcount + 1);
        triangles.Add(oldcount + 3);

        normals.Add(Vector3.forward);
        normals.Add(Vector3.forward);
        normals.Add(Vector3.forward);
        normals.Add(Vector3.forward);

        uvs.Add(blockUVs[0]);
        uvs.Add(blockUVs[1]);
        uvs.Add(blockUVs[2]);
        uvs.Add(blockUVs[3]);

        shadowVertexIndex = oldcount;

        oldcount += 4;
        return oldcount;
    }

    /// <summary>
    /// Copies the first four UVs of the broken or main mesh into this block's shadow quad.
    /// </summary>
    private void ChangeBlockMeshShadow(bool bBroken)
    {
        Vector2[] blockUVs = bBroken == true
            ? brokenTileMesh.uv
            : tileMesh.uv;

        // 전방을 보도록 재설정된 uv
        Vector2[] fowardUVs = new Vector2[4];
        fowardUVs[0] = blockUVs[0];
        fowardUVs[1] = blockUVs[1];
        fowardUVs[2] = blockUVs[2];
        fowardUVs[3] = blockUVs[3];

        LFMapComponent.instance.BlockShadow.ChangeUV(fowardUVs, shadowVertexIndex);
    }

    /// <summary>
    /// Sets the alpha of the four shadow vertices starting at shadowVertexIndex.
    /// </summary>
    private void ChangeBlockAlphaShadow(float alpha)
    {
        LFMapComponent.instance.BlockShadow.ChangeColor(new Color(1.0f, 1.0f, 1.0f, alpha), 4, shadowVertexIndex);
    }

    // 시스템 메쉬 초기화 위치에서 Reverse 하면 Asset -> 파일 쓰기 문제가 발생한다.
    public void OnInverseMap()
    {
        if (tileMesh != null)
        {
            Vector2[] uvList = tileMesh.uv;
            for (int i = 0; i < uvList.Length / 4; ++i)
            {
                Vector2[] tempUVArray = new Vector2[4] { uvList[i * 4 + 3], uvList[i * 4 + 2], uvList[i * 4 + 1], uvList[i * 4] };
                for (int j = 0; j < 4; ++j)
                {
                    uvList[i * 4 + j] = tempUVArray[j];
                }
            }

            tileMesh.uv = uvList;

            var vertices = tileMesh.vertices;
            Vector3 offSetPosition = new Vector3(0.0f, 0.0f, -1.0f);
            for (int i = 0; i < vertices.Length; ++i)
            {
                vertices[i] += offSetPosition;
            }

            tileMesh.vertices = vertices;
        }

        if (brokenTileMesh != null)
        {
            Vector2[] uvList = brokenTileMesh.uv;
            for (int i = 0; i < uvList.Length / 4; ++i)
            {
                Vector2[] tempUVArray = new Vector2[4] { uvList[i * 4 + 3], uvList[i * 4 + 2], uvList[i * 4 + 1], uvList[i * 4] };
                for (int j = 0; j < 4; ++j)
                {
                    uvList[i * 4 + j] = tempUVArray[j];
                }
            }

            brokenTileMesh.uv = uvList;

            var vertices = brokenTileMesh.vertices;
            Vector3 offSetPosition = new Vector3(0.0f, 0.0f, -1.0f);
            for (int i = 0; i < vertices.Length; ++i)
            {
                vertices[i] += offSetPosition;
            }

            brokenTileMesh.vertices = vertices;
        }

        if (aniTileMeshs != null)
        {
            for (int i = 0; i < aniTileMeshs.Count; ++i)
            {
                // tileMesh already holds one of the frames and was handled above; this skips it so
                // no mesh is changed twice.
                if(tileMesh != aniTileMeshs[i])
                {
                    Vector2[] uvList = aniTileMeshs[i].uv;
                    for (int j = 0; j < uvList.Length / 4; ++j)
                    {
                        Vector2[] tempUVArray = new Vector2[4] { uvList[j * 4 + 3], uvList[j * 4 + 2], uvList[j * 4 + 1], uvList[j * 4] };
                        for (int k = 0; k < 4; ++k)
                        {
                            uvList[j * 4 + k] = tempUVArray[k];
                        }
                    }

                    aniTileMeshs[i].uv = uvList;
                    var vertices = aniTileMeshs[i].vertices;
                    Vector3 offSetPosition = new Vector3(0.0f, 0.0f, -1.0f);
                    for (int j = 0; j < vertices.Length; ++j)
                    {
                        vertices[j] += offSetPosition;
                    }

                    aniTileMeshs[i].vertices = vertices;
                }
            }
        }
    }

    /// <summary>
    /// Every actor entering a transparency block is flagged as inside it, but only actors the local
    /// player cannot attack count toward fading; an actor already in the list is not added again.
    /// </summary>
    private void OnTriggerEnter(Collider collision)
    {
        if (blockType != Type.TRANSPARENCY)
        {
            return;
        }

        LFActor actor = collision.gameObject.GetComponent<LFActor>();
        if (actor == null)
        {
            return;
        }

        actor.statusEffectManager.inTransparencyBlock = true;

        LFPlayer myPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
        if (myPlayer == null || LFGameManager.Instance.Rule.IsAttackableTarget(myPlayer, actor))
        {
            return;
        }

        if (enterActorList.Contains(actor) == false)
        {
            enterActorList.Add(actor);
            SetTransparency(true);
        }
    }

    /// <summary>
    /// Clears the actor's flag; the block turns opaque again only when the last counted actor
    /// leaves.
    /// </summary>
    private void OnTriggerExit(Collider collision)
    {
        if (blockType != Type.TRANSPARENCY)
        {
            return;
        }

        LFActor actor = collision.gameObject.GetComponent<LFActor>();
        if (actor == null)
        {
            return;
        }

        actor.statusEffectManager.inTransparencyBlock = false;
        LFPlayer myPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
        if (myPlayer == null || LFGameManager.Instance.Rule.IsAttackableTarget(myPlayer, actor))
        {
            return;
        }

        if (enterActorList.Contains(actor) == true)
        {
            enterActorList.Remove(actor);
            if (enterActorList.Count == 0)
            {
                SetTransparency(false);
            }
        }
    }

    /// <summary>
    /// DEFAULT is a solid block; TRANSPARENCY never stops projectiles, adds no block geometry and
    /// fades when actors enter it.
    /// </summary>
    public enum Type : int
    {
        DEFAULT = 0,
        TRANSPARENCY = 1,
    }
}
