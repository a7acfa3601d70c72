/*
 * Spawns and removes effect objects, either locally through an object pool or over the Photon
 * network. Local creation goes through CreateGameObjectFullPath, which asks
 * PhotonObjectPoolManager for a pooled instance and otherwise instantiates a prefab loaded from
 * Resources and cached by path. Network creation uses the Effects/Characters/ path only when
 * LFGameManager.IsCreateObjectWithSync is true, and falls back to local creation otherwise. The
 * CreateEffect methods then orient the object and set up its LFEffectResourceRoot for lifetime,
 * position and owner. DestoryGameObject picks the removal route that matches how the object was
 * made, and Init installs the pool bridge as Photon's prefab pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LFEffectPrefabManager
{
    /// <summary>
    /// Prefab cache keyed by the full Resources path. Only successful loads are stored, so a
    /// missing path is looked up in Resources again on every call.
    /// </summary>
    private Dictionary<string, GameObject> effectPrefabs = new Dictionary<string, GameObject>();

    /// <summary>
    /// Handed to PhotonNetwork.PrefabPool in Init, so Photon instantiation and destruction go
    /// through this bridge.
    /// </summary>
    private PhotonObjectPoolBridge objectPool = new PhotonObjectPoolBridge();

    public void Init()
    {
        // Clearing the cache drops the references to loaded prefabs, so later requests load them
        // from Resources again.
        effectPrefabs.Clear();
        PhotonNetwork.PrefabPool = objectPool;
    }

    /// <summary>
    /// Returns the cached prefab for path and loads it on first use. Returns null when Resources
    /// has nothing at that path.
    /// </summary>
    public GameObject GetEffectPrefab(string path)
    {
        GameObject gameObject = FindEffectPrefab(path);
        if ((bool)gameObject)
        {
            return gameObject;
        }
        gameObject = Resources.Load<GameObject>(path);
        if ((bool)gameObject)
        {
            // The cache miss checked above means Add cannot meet a duplicate key here.
            effectPrefabs.Add(path, gameObject);
        }
        return gameObject;
    }

    private GameObject FindEffectPrefab(string name)
    {
        if (effectPrefabs.ContainsKey(name))
        {
            return effectPrefabs[name];
        }
        return null;
    }

    /// <summary>
    /// Spawns a character effect and sets up its LFEffectResourceRoot. Returns null if the object
    /// cannot be created or lacks that component. With isNetwork, ownerid goes to Photon as the
    /// single instantiation parameter.
    /// </summary>
    public LFEffectResourceRoot CreateEffectRes(string name, Vector3 pos, Vector3 rotation = default(Vector3), int ownerid = -1, float lifetime = 2f, bool isNetwork = true)
    {
        GameObject gameObject;
        if (isNetwork)
        {
            gameObject = CreateGameObjectWithPhoton(name, pos, rotation, ownerid);
        }
        else
        {
            // The local path passes no lifetime, so self-deletion is set only by the lifetime
            // check below.
            gameObject = CreateGameObject(name, pos, rotation);
        }
        if (!gameObject)
        {
            return null;
        }
        // The rotation is set again because the Object.Instantiate fallback in
        // CreateGameObjectFullPath creates the copy without the requested rotation.
        gameObject.transform.eulerAngles = rotation;
        LFEffectResourceRoot component = gameObject.GetComponent<LFEffectResourceRoot>();
        if (!component)
        {
            return null;
        }
        // A lifetime of zero or less keeps the effect alive until something removes it. The
        // default lifetime is 2 seconds.
        if (lifetime > 0f)
        {
            component.SetSelfDelete(lifetime);
        }
        component.ChangePosition(pos);
        // Holding Left Control at spawn time marks the effect as an enemy effect.
        if (Input.GetKey(KeyCode.LeftControl))
        {
            component.SetEnemyEffect();
        }
        // ownerid defaults to -1, and zero is skipped as well. A positive id whose player is not
        // found returns the effect without follow or enemy setup.
        if (ownerid > 0)
        {
            LFPlayer player = LFGameManager.Instance.ActorManager.GetPlayer(ownerid);
            if (!player)
            {
                return component;
            }
            component.CheckFollow(player);
            component.CheckAndSetEnemyEffect(player);
        }
        return component;
    }

    /// <summary>
    /// Spawns a local effect under Effects/ rather than Effects/Characters/, with no lifetime and
    /// no owner handling.
    /// </summary>
    public LFEffectResourceRoot CreateCommonEffect(string name, Vector3 pos, Vector3 rotation = default(Vector3))
    {
        GameObject gameObject = CreateGameObjectFullPath("Effects/" + name, pos, rotation);
        if (!gameObject)
        {
            return null;
        }
        gameObject.transform.eulerAngles = rotation;
        LFEffectResourceRoot component = gameObject.GetComponent<LFEffectResourceRoot>();
        if (!component)
        {
            return null;
        }
        component.ChangePosition(pos);
        return component;
    }

    /// <summary>
    /// Works like the networked branch of CreateEffectRes, but spawns a Photon scene object and
    /// applies only CheckAndSetEnemyEffect for the owner, not CheckFollow.
    /// </summary>
    public LFEffectResourceRoot CreateEffectResMaster(string name, Vector3 pos, Vector3 rotation = default(Vector3), int ownerid = -1, float lifetime = 2f)
    {
        GameObject gameObject = CreateGameObjectWithPhotonMaster(name, pos, rotation, ownerid);
        if (!gameObject)
        {
            return null;
        }
        gameObject.transform.eulerAngles = rotation;
        LFEffectResourceRoot component = gameObject.GetComponent<LFEffectResourceRoot>();
        if (!component)
        {
            return null;
        }
        if (lifetime > 0f)
        {
            component.SetSelfDelete(lifetime);
        }
        component.ChangePosition(pos);
        if (ownerid > 0)
        {
            LFPlayer player = LFGameManager.Instance.ActorManager.GetPlayer(ownerid);
            if (!player)
            {
                return component;
            }
            component.CheckAndSetEnemyEffect(player);
        }
        return component;
    }

    public GameObject CreateGameObjectWithPhoton(string name, Vector3 pos = default(Vector3), Vector3 rotation = default(Vector3), params object[] param)
    {
        // Without sync, the param values are dropped and the object is created locally.
        if (!LFGameManager.IsCreateObjectWithSync())
        {
            return CreateGameObject(name, pos, rotation);
        }
        Quaternion rotation2 = new Quaternion();
        rotation2.eulerAngles = rotation;
        // Photon creates this through PrefabPool, which Init sets to the bridge, and the object
        // goes in group 0.
        return PhotonNetwork.Instantiate("Effects/Characters/" + name, pos, rotation2, 0, param);
    }

    public GameObject CreateGameObjectWithPhotonMaster(string name, Vector3 pos = default(Vector3), Vector3 rotation = default(Vector3), params object[] param)
    {
        if (!LFGameManager.IsCreateObjectWithSync())
        {
            return CreateGameObject(name, pos, rotation);
        }
        Quaternion rotation2 = new Quaternion();
        rotation2.eulerAngles = rotation;
        // InstantiateSceneObject creates an object owned by the room rather than by the calling
        // client.
        return PhotonNetwork.InstantiateSceneObject("Effects/Characters/" + name, pos, rotation2, 0, param);
    }

    public GameObject CreateGameObject(string name, Vector3 pos = default(Vector3), Vector3 rotation = default(Vector3), float lifetime = 0f)
    {
        return CreateGameObjectFullPath("Effects/Characters/" + name, pos, rotation, lifetime);
    }

    public GameObject CreateGameObjectFullPath(string path, Vector3 pos = default(Vector3), Vector3 rotation = default(Vector3), float lifetime = 0f)
    {
        Quaternion rotation2 = new Quaternion();
        rotation2.eulerAngles = rotation;
        // The pool is tried first with the given position and rotation. A null result falls
        // through to loading the prefab.
        GameObject gameObject = PhotonObjectPoolManager.instance.Spawn(path, pos, rotation2);
        if (!gameObject)
        {
            GameObject effectPrefab = GetEffectPrefab(path);
            if (!effectPrefab)
            {
                return null;
            }
            // This copy starts with the prefab's own transform, and its position is applied below
            // only if it has LFEffectResourceRoot.
            gameObject = Object.Instantiate(effectPrefab);
        }
        if (!gameObject)
        {
            return null;
        }
        LFEffectResourceRoot component = gameObject.GetComponent<LFEffectResourceRoot>();
        // Objects without LFEffectResourceRoot are returned as spawned, with no lifetime or
        // position applied.
        if (!component)
        {
            return gameObject;
        }
        if (lifetime > 0f)
        {
            component.SetSelfDelete(lifetime);
        }
        component.ChangePosition(pos);
        return gameObject;
    }

    /// <summary>
    /// Chooses a removal route. Pool removal is used when sync is off or the object has no
    /// PhotonView, a delayed network destroy is used for owned network-instantiated objects, and
    /// any other object is only deactivated.
    /// </summary>
    public void DestoryGameObject(GameObject obj, float duration = 0f)
    {
        if (!LFGameManager.IsCreateObjectWithSync())
        {
            PhotonObjectPoolManager.instance.Destroy(obj, duration);
            return;
        }
        PhotonView component = obj.GetComponent<PhotonView>();
        if (!component)
        {
            PhotonObjectPoolManager.instance.Destroy(obj, duration);
        }
        else if (component.isMine && component.instantiationId >= 1)
        {
            LFGameManager.Instance.StartCoroutine(PhotonDestory(obj, duration));
        }
        else
        {
            // Objects owned by other clients are only hidden here, and duration is ignored.
            obj.SetActive(false);
        }
    }

    /// <summary>
    /// Runs as a coroutine on LFGameManager.Instance, so the wait does not depend on the effect
    /// object staying active.
    /// </summary>
    private IEnumerator PhotonDestory(GameObject obj, float duration)
    {
        yield return new WaitForSeconds(duration);
        // The object may already be gone after the wait, so it is checked before
        // PhotonNetwork.Destroy.
        if ((bool)obj)
        {
            PhotonNetwork.Destroy(obj);
        }
    }
}
