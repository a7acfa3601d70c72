/*
 * Implements one fence segment that starts hidden, then flashes as a red warning zone, then drops
 * in as a wall that kills players and clears the blocks and traps it touches. Generate builds a
 * single quad mesh and keeps two vertex sets: activeVertices, sized by fenceWidth and fenceHeight
 * around the object, and warningVertices, taken from warningRect. It also adds a box
 * NavMeshObstacle, a trigger BoxCollider and a kinematic Rigidbody. StartWarning swaps in the
 * warning vertices, lifts the object and tints it red, and DoWarning sets the blink alpha.
 * ActiveFence restores the saved oldPosition and runs ActiveCo to enable collision and play the
 * drop, smoke and sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LFExtensionMethods;
using UnityEngine.AI;

public class LFMapFenceItem : MonoBehaviour
{
    public Texture2D orgImage;  // 이미지 원본 크기(픽셀 단위로 해야함)
    public float fenceWidth = 1f;
    public float fenceHeight = 1f;
    public Rect warningRect;

    private MeshRenderer fenceRenderer;
    private NavMeshObstacle fenceObstacle;
    private Mesh fenceMesh;
    private BoxCollider fenceCollider;
    private Vector3[] warningVertices;
    private Vector3[] activeVertices;

    public LFMapFenceShadow.DIRECTION shadowDirection = LFMapFenceShadow.DIRECTION.NONE;
    public Texture2D shadowImage;
    public Color shadowColor = new Color(0f, 0f, 0f, 0.5f);
    public float shadowWidth = 1f;
    protected Vector3 oldPosition;
    protected LFMapFenceShadow fenceShadow = null;

    public static bool isGizmoShow = false;
    /// <summary>
    /// Cleared once ActiveCo has raised the fence, after which OnTriggerEnter ignores everything.
    /// Only this class touches the field, and it never sets it back to true.
    /// </summary>
    private bool isKillable = true;

    public GameObject soundObjectPrefab;
    protected GameObject soundObject;

    Coroutine activeCoroutine;

    public void Init()
    {
        // Generate must run first, because DeactiveFence uses the renderer, obstacle and collider
        // that it creates.
        Generate();
        DeactiveFence();
        GenerateShadow();

        oldPosition = transform.position;

        if (soundObjectPrefab != null)
        {
            // The sound object stays hidden under the fence until ActiveCo switches it on.
            soundObject = Instantiate(soundObjectPrefab) as GameObject;
            if (soundObject != null)
            {
                soundObject.SetActive(false);
                soundObject.transform.parent = this.transform;
                soundObject.ResetTransformation();
            }
        }
    }

    private void Generate()
    {
        fenceRenderer = Util.GetOrAddComponent<MeshRenderer>(gameObject);
        fenceRenderer.material = new Material(Shader.Find("Sprites/Diffuse"));

        MeshFilter filter = Util.GetOrAddComponent<MeshFilter>(gameObject);
        Mesh mesh = new Mesh();
        filter.mesh = mesh;

        float width  = orgImage.width;
        float height = orgImage.height;

        List<Vector3>   vertices        = new List<Vector3>();
        List<int>       triangles       = new List<int>();
        List<Vector2>   uvs             = new List<Vector2>();
        List<Vector3>   normals         = new List<Vector3>();

        ushort numVertices              = 0;

        float x1 = -fenceWidth/2f;
        float z1 = -fenceHeight/2f;
        float x2 = fenceWidth/2f;
        float z2 = fenceHeight/2f;

        // The active quad is centered on the object: fenceWidth 4 and fenceHeight 1 give corners
        // (-2, -0.5) and (2, 0.5) in local x and z.
        Util.SetVerticesInfoXZ(new Vector4(x1, z1
                                            , x2, z2)
            , vertices, triangles, normals, numVertices, 0.0f);

        numVertices += 4;

        Util.SetUVInfo((new Vector4(0, 0, width, height)), width, height, uvs);

        float uvAniSizeX = width/LFMapComponent.instance.tileWidth;
        float uvAniSizeY = height/LFMapComponent.instance.tileHeight;

        // Only the vertex positions differ between the two states; the triangles, normals and UVs
        // built for the active quad are reused for the warning quad.
        activeVertices = vertices.ToArray();
        vertices.Clear();

        x1 = warningRect.x;
        z1 = warningRect.y;
        x2 = warningRect.x + warningRect.size.x;
        z2 = warningRect.y + warningRect.size.y;

        Util.SetVerticesInfo((new Vector4(x1, z1
                                               , x2, z2))
            , vertices, 0.0f);

        warningVertices = vertices.ToArray();

        // The mesh starts in the warning shape.
        mesh.vertices   = warningVertices;
        mesh.uv         = uvs.ToArray();
        mesh.triangles  = triangles.ToArray();
        mesh.normals    = normals.ToArray();
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();

        fenceMesh = mesh;

        fenceRenderer.material.mainTexture = orgImage;
        fenceRenderer.material.color = Color.white;
        // The scale is fenceWidth × tileWidth / image width. A 64-pixel image, tileWidth 32 and
        // fenceWidth 6 give uvAniSizeX = 2 and a scale of 6 / 2 = 3.
        fenceRenderer.material.mainTextureScale = new Vector2(fenceWidth/uvAniSizeX, fenceHeight/uvAniSizeY);

        fenceObstacle = Util.GetOrAddComponent<NavMeshObstacle>(this.gameObject);
        fenceObstacle.shape = NavMeshObstacleShape.Box;
        // Both the obstacle and the collider take their y size from mainCameraDistance; the
        // obstacle gets half of it.
        fenceObstacle.size = new Vector3(fenceWidth, LFSYSTEMCONST.mainCameraDistance/2, fenceHeight);

        // Carving removes the fenced area from the navmesh. Because carveOnlyStationary is off, it
        // keeps carving while the fence moves during its drop.
        fenceObstacle.carving = true;
        fenceObstacle.carvingMoveThreshold = 0.1f;
        fenceObstacle.carvingTimeToStationary = 0.5f;
        fenceObstacle.carveOnlyStationary = false;

        fenceCollider = Util.GetOrAddComponent<BoxCollider>(this.transform);
        fenceCollider.center = Vector3.zero;
        fenceCollider.size = new Vector3(fenceWidth, LFSYSTEMCONST.mainCameraDistance, fenceHeight);
        fenceCollider.isTrigger = true;

        Rigidbody rigidbody = Util.GetOrAddComponent<Rigidbody>(this.gameObject);
        // A kinematic Rigidbody lets the trigger collider receive OnTriggerEnter without physics
        // pushing the fence around.
        rigidbody.isKinematic = true;
    }

    private void GenerateShadow()
    {
        fenceShadow = null;

        if (shadowDirection == LFMapFenceShadow.DIRECTION.NONE) return;

        if (shadowImage == null) return;

        // The shadow is a separate root object, hidden until ActiveCo shows it once the fence is
        // up. With no direction or no image, fenceShadow stays null.
        GameObject shadowRoot = new GameObject("shadow");
        fenceShadow = Util.GetOrAddComponent<LFMapFenceShadow>(shadowRoot);
        fenceShadow.Init(this);
        fenceShadow.gameObject.SetActive(false);
    }

    public void StartWarning()
    {
        fenceRenderer.enabled = true;
        // While warning, the fence neither blocks navigation nor triggers, so nothing inside the
        // marked zone is harmed yet.
        fenceObstacle.enabled = false;
        fenceCollider.enabled = false;

        fenceMesh.vertices = warningVertices;

        fenceRenderer.material.mainTexture = null;
        fenceRenderer.material.color = new Color(1,0,0,0);

        // Saves the real position before lifting the quad to effectMaxDistance; ActiveFence puts
        // it back.
        oldPosition = transform.position;
        Vector3 pos = transform.position;
        pos.y = LFSYSTEMCONST.effectMaxDistance;
        transform.position = pos;
    }

    public void DoWarning(float alpha)
    {
        fenceRenderer.material.color = new Color(1,0,0,alpha);
    }

    public void ActiveFence(float delay = 0f)
    {
        if (activeCoroutine != null)
        {
            // Stops a running drop so only one ActiveCo works on position and color at a time.
            StopCoroutine(activeCoroutine);
        }

        fenceRenderer.enabled = true;
        fenceObstacle.enabled = false;
        fenceCollider.enabled = false;

        fenceMesh.vertices = activeVertices;
        fenceRenderer.material.mainTexture = orgImage;
        // Restores the position saved by StartWarning or Init.
        transform.position = oldPosition;

        activeCoroutine = StartCoroutine(ActiveCo(delay));
    }

    IEnumerator ActiveCo(float delay)
    {
        if(soundObject != null)
        {
            soundObject.SetActive(true);
        }

        Color curColor = new Color(1,1,1,0);
        Vector3 oldPos = this.transform.position;

        if (delay >= 0)
        {
            fenceRenderer.material.color = curColor;

            // With the 0.1 delay passed by LFMapFence, this waits 0 s. The collider then stays on
            // for one frame plus 0.1 s while isKillable is still true, and that is the window in
            // which anything inside is killed or removed.
            yield return new WaitForSeconds(delay-0.1f);

            fenceCollider.enabled = true;

            yield return null;

            yield return new WaitForSeconds(0.1f);

            fenceObstacle.enabled = true;
            isKillable = false;

            float duration = 0.2f;
            // Starts one unit further along z and tweens back over 0.2 s with an elastic ease
            // while fading from transparent to white. The position is then snapped to oldPos after
            // the wait.
            Vector3 curPos = oldPos + new Vector3(0,0,1);
            transform.position = curPos;
            transform.DOMoveZ(oldPos.z, duration).SetEase(Ease.InOutElastic);
            fenceRenderer.material.DOColor(Color.white, duration);

            yield return new WaitForSeconds(duration);

            transform.position = oldPos;
            StartSmokeEffect();
        }
        else
        {
            // A negative delay skips the collider and the animation, so the fence only blocks
            // navigation.
            fenceObstacle.enabled = true;
        }

        if (fenceShadow != null)
        {
            fenceShadow.gameObject.SetActive(true);
        }

        transform.position = oldPos;
        fenceRenderer.material.color = Color.white;
        activeCoroutine = null;
    }

    // 펜스 연출
    void StartSmokeEffect()
    {
        if (LFMapFenceRoot.smokeEffectPrefab == null) return;

        float dirValue = 90f;
        // The longer side of warningRect picks the axis, and the fence's side of the origin picks
        // which way the smoke faces.
        bool dirAxisValue = (warningRect.size.x >= warningRect.size.y)?true:false;

        bool isMinus = false;
        Vector3 pos = transform.position;
        if (dirAxisValue == true && pos.z < 0) isMinus = true;
        else if (dirAxisValue == false && pos.x > 0) isMinus = true;

        if( dirAxisValue )
            dirValue = isMinus ? 180f : 0f;
        else
            dirValue = isMinus ? 90f : -90f;

        float size = (dirAxisValue == true) ? warningRect.size.x - 4f : warningRect.size.y - 4f;
        float size2 = (dirAxisValue == true) ? warningRect.size.y : warningRect.size.x;
        // One puff per 2 units of the long side minus 4, rounded up: a length of 10 gives size 6
        // and (int)(3 + 0.99) = 3 puffs, stepped 2 units apart from the start position.
        int createCount = (int)((size / 2f) + 0.99f);

        pos.x -= (dirAxisValue == true) ? size / 2f - 2f : size2 / 2f * ((isMinus)?1f:-1f);
        pos.y = transform.parent.position.y;
        pos.z += (dirAxisValue == false) ? size / 2f - 2f : size2 / 2f * ((isMinus)?1f:-1f);

        for (int i = 0; i < createCount ; ++i)
        {
            // Uses the pooled effect first and falls back to the prefab loaded by LFMapFenceRoot.
            GameObject obj =  LFGameManager.EffectPrefabs.CreateGameObject("COMMON/eft_ingame_survival_block_cloud", pos, Vector3.up, 0f);
            if (obj == null)
            {
                obj = Instantiate(LFMapFenceRoot.smokeEffectPrefab) as GameObject;
            }

            obj.transform.parent = transform.parent;
            obj.transform.position = pos;
            obj.transform.eulerAngles = dirValue * Vector3.up;

            pos.x += (dirAxisValue == true) ? 2 : 0;
            pos.z -= (dirAxisValue == false) ? 2 : 0;

            LFGameManager.EffectPrefabs.DestoryGameObject(obj, 2f);
        }
    }

    public void DeactiveFence()
    {
        fenceRenderer.enabled = false;
        fenceObstacle.enabled = false;
        fenceCollider.enabled = false;

        if (activeCoroutine != null)
        {
            StopCoroutine(activeCoroutine);
        }

        activeCoroutine = null;
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other == null) return;

        if (isKillable == false) return;

        LFPlayer player = other.GetComponent<LFPlayer>();
        // Living players take 100000 wall damage.
        if (player != null && player.statusEffectManager.CurrentDie() == false)
        {
            player.OnHitNonPlayer(NONPLAYERDAMAGETYPE.WALL, 100000);
        }

        LFTileSet tileset = other.GetComponent<LFTileSet>();
        if (tileset != null)
        {
            // Blocks and traps are removed only by the master client when in a room, or locally
            // when not in a room, so a networked match changes them in one place.
            if( PhotonNetwork.inRoom && PhotonNetwork.isMasterClient)
            {
                tileset.DisableBlock();
            }
            else if(!PhotonNetwork.inRoom)
            {
                tileset.DisableBlock();
            }
        }

        LFTrapBase trap = other.GetComponent<LFTrapBase>();
        if (trap != null)
        {
            if( PhotonNetwork.inRoom && PhotonNetwork.isMasterClient)
            {
                LFGameManager.EffectPrefabs.DestoryGameObject(trap.gameObject, 0f);
            }
            else if(!PhotonNetwork.inRoom)
            {
                LFGameManager.EffectPrefabs.DestoryGameObject(trap.gameObject, 0f);
            }
        }

        LFMapItemSpawnTrigger spawntrigger = other.GetComponent<LFMapItemSpawnTrigger>();
        if (spawntrigger != null)
        {
            spawntrigger.SetEnableTrigger(false);
        }
    }

    public Vector4 AdjustValidBounds(Vector4 pos)
    {
        // dirAxisValue is true when the fence is at least as deep as it is wide. The bounds vector
        // is (min x, min z, max x, max z). A fence left of the origin raises min x to its own
        // right side, and one at or right of the origin lowers max x to its own left side; the
        // else branch does the same for z. Example: a fence at x = -10 with width 2 moves min x
        // from -1000 to -9.
        bool dirAxisValue = (fenceWidth > fenceHeight)?false:true;
        Vector3 centerPos = transform.position;

        if (dirAxisValue == true)
        {
            float minxPos = centerPos.x - fenceWidth/2f;
            float maxxPos = centerPos.x + fenceWidth/2f;
            if (centerPos.x < 0 && pos.x < maxxPos) pos.x = maxxPos;
            if (centerPos.x >= 0 && pos.z > minxPos) pos.z = minxPos;
        }
        else
        {
            float minzPos = centerPos.z - fenceHeight/2f;
            float maxzPos = centerPos.z + fenceHeight/2f;
            if (centerPos.z < 0 && pos.y < maxzPos) pos.y = maxzPos;
            if (centerPos.z >= 0 && pos.w > minzPos) pos.w = minzPos;
        }

        return pos;
    }
}
