/*
 * Represents one map, whether an island or a dungeon, and publishes its size through static fields
 * that the background, fence and shadow code read. InitMap has to run before the map is used. It
 * resets the tileset lookups, calls SetInstance, initialises the order components, indexes the
 * block tilesets by uniqueID, and initialises the item manager, triggers and fences. It then
 * clears the fence and warning rectangles and, when enabled, inverts child visuals. Start
 * separately builds the block shadow child. The fence and warning rectangles are Vector4 values
 * ordered (minX, minZ, maxX, maxZ) and are used to clamp positions or test them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
///     One island or dungeon
/// </summary>
public class LFMapComponent : MonoBehaviour {
    /// <summary>
    /// These static fields are copied from the instance in SetInstance and stay stale or zero until
    /// it runs.
    /// </summary>
    public static float TileWidth;
    public static float TileHeight;
    public static int MapWidth;
    public static int MapHeight;
    public static LFMapComponent instance = null;

    /*****************************************************************/
    //  Attributes
    /*****************************************************************/
    public static LFMapOrderManager mapOrder;

    
    public static float TileOffestX;
    public static float TileOffestZ;
    private LFMapTriggerRoot triggerRoot;
    public float tileWidth = 64f;
    public float tileHeight = 64f;
    public int mapWidth = 50;
    public int mapHeight = 50;

    public Color shadowColor = new Color(0, 0, 0, 0.2f);
    private List<LFTileSet> tileSetLists = new List<LFTileSet>(); //Map안의 타일세트들
    private Dictionary<int, LFTileSet> tileSetIndexs = new Dictionary<int, LFTileSet>(); //타일세트를 인덱스로

    public string brokenBlockEffectName = string.Empty; //타일세트가 부서질때 Playeffect 이름
    private LFMapOutSideLayer outsideLayer;
    private LFMapBlockShadow blockShadow;

    // Map fence
    private LFMapFenceRoot fenceRoot;
    private bool isActiveFence;
    private Vector4 fenceBounds;

    // Map warning area
    private bool isWarningFence;
    private Vector4 warningBounds;

    public LFMapBlockShadow BlockShadow => blockShadow;

    /*****************************************************************/
    //  Function
    /*****************************************************************/
    private void Awake() {
    }

    private void Start() {
        CreateBlockShadow();
    }

    private void CreateBlockShadow() {
        var obj = new GameObject();
        obj.name = "Shadow";
        obj.transform.parent = transform;
        obj.ResetTransformation(true, true, true);
        // The shadow sits 0.001 below the map so it draws under the blocks.
        obj.transform.localPosition = new Vector3(0f, -0.001f, 0f);

        blockShadow = Util.GetOrAddComponent<LFMapBlockShadow>(obj);
        blockShadow.Init(this);
    }

    /// <summary>
    ///     각종 값을 설정한다.
    /// </summary>
    /// <param name="component"></param>
    public static void SetInstance(LFMapComponent component) {
        instance = component;
        TileWidth = instance.tileWidth;
        TileHeight = instance.tileHeight;
        MapWidth = instance.mapWidth;
        MapHeight = instance.mapHeight;

        // An even map dimension gives a half-tile offset. Example: a width of 50 gives 0.5, and a
        // width of 51 gives 0.
        TileOffestX = MapWidth % 2 == 0 ? 0.5f : 0;
        TileOffestZ = MapHeight % 2 == 0 ? 0.5f : 0;
    }

    /// <summary>
    ///     맵을 초기화한다.
    /// </summary>
    public void InitMap() {
       
        tileSetLists.Clear();
        tileSetIndexs.Clear();
        SetInstance(this);

        //OrderManager
        mapOrder = Util.GetOrAddComponent<LFMapOrderManager>(transform);
        var orders = GetComponentsInChildren<LFMapOrderComponent>();
        for (var i = 0; i < orders.Length; i++) {
            orders[i].Init();
        }

        outsideLayer = GetComponentInChildren<LFMapOutSideLayer>();

        //지역의 타일세트들 
        var blockRoot = GetComponentInChildren<LFMapBlockRoot>();
        if (blockRoot != null) {
            var tilesetsInBlocks = blockRoot.GetComponentsInChildren<LFTileSet>();
            tileSetLists.AddRange(tilesetsInBlocks);
            for (var i = 0; i < tilesetsInBlocks.Length; ++i) {
                // Dictionary.Add throws an ArgumentException if two tilesets share a uniqueID.
                tileSetIndexs.Add(tilesetsInBlocks[i].uniqueID, tilesetsInBlocks[i]);
            }
        }

        //Custom Item Manager에 지역 정보 넣어준다.
        LFMapItemManager.instance = GetComponentInChildren<LFMapItemManager>();
        // This call is not null-checked, so InitMap needs an LFMapItemManager somewhere under the
        // map.
        LFMapItemManager.instance.Init();

        //이 지역의 Trigger 
        triggerRoot = GetComponentInChildren<LFMapTriggerRoot>();
        if (triggerRoot != null) triggerRoot.LoadTrigger();

        //펜스
        fenceRoot = GetComponentInChildren<LFMapFenceRoot>();
        if (fenceRoot != null) {
            fenceRoot.Init();
        }

        isActiveFence = false;
        fenceBounds = Vector4.zero;

        isWarningFence = false;
        warningBounds = Vector4.zero;

        InitChild();
    } //InitMap()

    private void InitChild() {
        // The inversion runs only when both the system setting and the current game view ask for
        // it.
        if (!LFDataManager.systemInfo.enableInverse) {
            return;
        }

        if (!LFGameManager.Instance.isInverseView) {
            return;
        }

        var mapBGs = GetComponentsInChildren<LFMapBackGround>();
        for (var i = 0; i < mapBGs.Length; ++i) {
            mapBGs[i].OnInverseMap();
        }

        var mapDecoRoots = GetComponentsInChildren<LFMapDecoRoot>();
        for (var i = 0; i < mapDecoRoots.Length; ++i) {
            mapDecoRoots[i].OnInverseMap();
        }

        for (var i = 0; i < tileSetLists.Count; ++i) {
            tileSetLists[i].OnInverseMap();
        }
    }

    public LFMapFenceRoot GetFenceRoot() {
        return fenceRoot;
    }

    /// <summary>
    ///     게임 시작시 호출
    /// </summary>
    public void OnGameStart() {}

    /// <summary>
    ///     게임 끝날시 호출
    /// </summary>
    public void OnGameFinish() {}

    public void OnTimeEvent(LFGameTimeEvent timeEvent) {
        if (fenceRoot != null) fenceRoot.OnTimeEvent(timeEvent);
    }

    /// <summary>
    ///     Find block by blockid.
    /// </summary>
    /// <param name="blockid">block id(it is unique in a map)</param>
    public LFTileSet GetBlock(int blockid) {
        // Returns null for an unknown id.
        if (tileSetIndexs.ContainsKey(blockid)) return tileSetIndexs[blockid];
        return null;
    } //GetBlock(int blockid)
    
    /// <summary>
    /// Get sprite set randomly
    /// </summary>
    public LFTileSet GetBlockRandom() {
        // Random.Range with int arguments excludes the maximum. An empty tileset list makes the
        // index access throw.
        return tileSetLists[Random.Range(0, tileSetLists.Count)];
    }

    /// <summary>
    ///     해당 플레이어 index의 Spawn포인트를 가져온다.
    /// </summary>
    /// <param name="index"></param>
    public LFMapTrigger GetPlayerSpawn(int index) {
        if (triggerRoot != null) return triggerRoot.GetPlayerSpawn(index);
        return null;
    } //GetPlayerSpawn()

    /// <summary>
    ///     Get Random position of spawn
    /// </summary>
    public LFMapTrigger GetRandomSpawn(PunTeams.Team team = PunTeams.Team.none, List<LFPlayer> playerList = null) {
        if (triggerRoot == null) return null;

        // play
        if (playerList == null) {
            return triggerRoot.GetPlayerRandomSpawn(team);
        }

        // pvp
        var EmptyPlace = triggerRoot.GetPlayerRandomSpawnList(team);
        if (EmptyPlace == null) {
            return triggerRoot.GetPlayerRandomSpawn(team);
        }

        var randomIndex = Random.Range(0, EmptyPlace.Count);  

        // if there is a player on  the position, repeart
        for (var i = 0; i < EmptyPlace.Count; i++) {
            var isExist = false;
                for (var j = 0; j < playerList.Count; ++j) {
                    if (Util.GetSqrDistanceByGame(EmptyPlace[randomIndex].transform.position, playerList[j].transform.position) <= 1.0f) {
                        isExist = true;
                        break;
                    }
                }
                if (!isExist) {
                    break;
                }
            

            randomIndex++;
            if (randomIndex >= EmptyPlace.Count) {
                randomIndex = 0;
            }
        }
        
        // default pick.
        return EmptyPlace[randomIndex];
    } //GetRandomSpawn()

    /// <summary>
    /// Returns half the map size on each side. Example: a 50x50 map gives (-25, -25, 25, 25). Story
    /// and Tutorial scenes widen each side by 2, which gives 27.
    /// </summary>
    public Vector4 GetMapMinMax() {
        var hack = 0f;

        // story랑 tutorial은 Init(0, 16)에 생성된다.
        if (LFGameManager.Instance.currentScene == LFGameManager.CurrentScene.Story
            || LFGameManager.Instance.currentScene == LFGameManager.CurrentScene.Tutorial) {
            hack = 2;
        }

        var maxWidth = MapWidth / 2f + hack;
        var MaxHeight = MapHeight / 2f + hack;
        return new Vector4(-maxWidth, -MaxHeight, maxWidth, MaxHeight);
    }

    public void OnCameraMove(Vector3 camerapos, float screenwidth, float screenheight) {
        if (outsideLayer != null) outsideLayer.OnCameraMove(camerapos, screenwidth, screenheight);
    }

    public void SetFenceArea(bool bActive, Vector4 rc) {
        isActiveFence = bActive;
        fenceBounds = rc;
    }

    /// <summary>
    /// Clamps X and Z independently into the fence rectangle, and only while a fence is active. Y
    /// is never changed.
    /// </summary>
    public Vector3 CheckValidMapPosition(Vector3 pos) {
        if (isActiveFence) {
            if (pos.x < fenceBounds.x) pos.x = fenceBounds.x;
            if (pos.x > fenceBounds.z) pos.x = fenceBounds.z;
            if (pos.z < fenceBounds.y) pos.z = fenceBounds.y;
            if (pos.z > fenceBounds.w) pos.z = fenceBounds.w;
        }

        return pos;
    }

    /// <summary>
    /// Check if camere is in map.
    /// </summary>
    /// <param name="pos"> position of camera </param>
    /// <param name="dis"> in meter </param>
    public bool IsInMapByPositon(Vector3 pos, float dis = 10f) {
        // Check if camera is in map.
        float halfMapWidth = MapWidth / 2f;
        float halfMapHeight = MapHeight / 2f;

        // The position has to be at least dis inside every map edge. Example: a map 50 wide with
        // dis 10 accepts X only from -15 to 15.
        if (pos.x < -halfMapWidth + dis || pos.x > halfMapWidth - dis || pos.z < -halfMapHeight + dis || pos.z > halfMapHeight - dis) {
            return false;
        }
        
        // An active fence also rejects positions outside its rectangle.
        if (isActiveFence) {
            if (pos.x < fenceBounds.x) return false;
            if (pos.x > fenceBounds.z) return false;
            if (pos.z < fenceBounds.y) return false;
            if (pos.z > fenceBounds.w) return false;
        }

        return true;
    }

    public void SetWarningArea(bool bActive, Vector4 rc) {
        isWarningFence = bActive;
        warningBounds = rc;
    }

    public bool IsInWarningArea(Vector3 pos, float radius = 0f) {
        //  Check warning area
        if (!isWarningFence) return false;

        // Returns false only when the whole circle of the given radius lies inside the rectangle,
        // so touching or crossing its edge counts as being in the warning area. Example: with
        // bounds (-10, -10, 10, 10), x 9.5 and radius 1 reaches 10.5, so the result is true.
        if (pos.x - radius >= warningBounds.x && pos.x + radius <= warningBounds.z && pos.z - radius >= warningBounds.y && pos.z + radius <= warningBounds.w) return false;

        return true;
    }
} //LFMapComponent
