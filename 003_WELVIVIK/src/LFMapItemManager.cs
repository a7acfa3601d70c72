/*
 * Keeps a registry of live map items and item spawn triggers. CreateItem checks the trigger, picks
 * a prefab path by item type and spawns it through the Photon master helper; offline, it also
 * initializes the item with a local id. Items add themselves in LFMapItem.Init and remove
 * themselves through RemoveItemList when destroyed or pooled. The Remove methods only destroy game
 * objects, and only on the master or offline. Every lookup is a linear scan, and time events are
 * passed on to each registered trigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class LFMapItemManager : MonoBehaviour {
    public static LFMapItemManager instance;
    /// <summary>
    /// Offline item id counter, starting at 1 and increased by one per created item; Init does not
    /// reset it.
    /// </summary>
    private static int localItemId = 1;

    private List<LFMapItem> itemLists = new List<LFMapItem>();
    private List<LFMapItemSpawnTrigger> itemSpawnLists = new List<LFMapItemSpawnTrigger>();

    public void Init()
    {
        itemLists.Clear();
        itemSpawnLists.Clear();
    }

    /// <summary>
    /// Needs a trigger registered with this id; otherwise GetSpawnTrigger returns null and reading
    /// transform throws.
    /// </summary>
    Vector3 PositionIdToVector3(int posIndex)
    {
        return GetSpawnTrigger(posIndex).transform.position;
    }
    /// <summary>
    /// Skips creation when an item with the same server id is already registered. It then maps the
    /// position index to a trigger and continues with that trigger's id and position.
    /// </summary>
    public void CreateItem(LFMapItem.TYPE type, int posindex, string uniqueServerID)
    {
        if (GetItemByServerUniqueID(uniqueServerID) != null)
            return;

        LFMapItemSpawnTrigger trigger = GetSpawnTriggerFromPosIndex(posindex);
        if (trigger == null)
            return;

        CreateItem(type, trigger.uniqueID, trigger.transform.position, uniqueServerID);
    }
    /// <summary>
    /// Runs only on the master or offline, and only for a registered trigger that reports itself
    /// enabled.
    /// </summary>
    public void CreateItem(LFMapItem.TYPE type, int triggerid, Vector3 pos, string uniqueServerID = null)
    {
        if (PhotonNetwork.inRoom && !PhotonNetwork.isMasterClient)
            return;

        LFMapItemSpawnTrigger trigger = LFMapItemManager.instance.GetSpawnTrigger(triggerid);
        if (trigger == null || !trigger.isEnableTrigger())
        {
            return;
        }

        string prefabName = GetItemPrefabName(type);
        if (prefabName == null)
            return;

        // The spawn height is always fixed at 0.5, whatever y the caller passes.
        pos.y = 0.5f;

        GameObject go = LFGameManager.EffectPrefabs.CreateGameObjectWithPhotonMaster(prefabName, pos, Vector3.zero, triggerid, uniqueServerID);
        // Offline there is no Photon instantiate callback, so the item is placed and initialized
        // here with the next local id.
        if (!PhotonNetwork.inRoom)
        {
            var item = go.GetComponent<LFMapItem>();
            if (item != null)
            {
                go.transform.position = pos;
                item.Init(localItemId++, triggerid);
            }
        }
    }

    /// <summary>
    /// Returns null for MAX or any other value, and CreateItem treats that as no spawn.
    /// </summary>
    string GetItemPrefabName(LFMapItem.TYPE type)
    {
        switch (type)
        {
            case LFMapItem.TYPE.HPRECOVER:
                return "ITEM/eft_ingame_item_hp";
            case LFMapItem.TYPE.HPRECOVERPLUS:
                return "ITEM/eft_ingame_item_hpplus";
            case LFMapItem.TYPE.SKILLRECOVER:
                return "ITEM/eft_ingame_item_skill";
            case LFMapItem.TYPE.ATTACKUP:
                return "ITEM/eft_ingame_item_attack";
            case LFMapItem.TYPE.SPEEDUP:
                return "ITEM/eft_ingame_item_speed";
            case LFMapItem.TYPE.BOMB:
                return "ITEM/eft_ingame_item_bomb";
            default:
                return null;
        }
    }
    /// <summary>
    /// Only destroys the object; removal from itemLists happens in the item's own OnDestroy or
    /// OnDeactivePoolItem.
    /// </summary>
    public void RemoveItem(int itemid)
    {
        if (PhotonNetwork.inRoom && !PhotonNetwork.isMasterClient)
            return;

        LFMapItem item = GetItem(itemid);
        if (item == null)
            return;

        LFGameManager.EffectPrefabs.DestoryGameObject(item.gameObject);
    }

    public void RemoveItemByServerUniqueId(string uniqueId)
    {
        if (PhotonNetwork.inRoom && !PhotonNetwork.isMasterClient)
            return;

        LFMapItem item = GetItemByServerUniqueID(uniqueId);
        if (item == null)
            return;

        LFGameManager.EffectPrefabs.DestoryGameObject(item.gameObject);
    }

    public void RemveItemByServerUniqueID(string uniqueId)
    {
        if (PhotonNetwork.inRoom && !PhotonNetwork.isMasterClient)
            return;

        LFMapItem item = GetItemByServerUniqueID(uniqueId);
        if (item == null)
            return;

        LFGameManager.EffectPrefabs.DestoryGameObject(item.gameObject);
    }

    public LFMapItem GetItem(int itemid)
    {
        for (int i = 0; i < itemLists.Count; i++)
        {
            if (itemLists[i].viewID == itemid)
                return itemLists[i];
        }

        return null;
    }

    public LFMapItem GetItemByServerUniqueID(string uniqueId)
    {
        for (int i = 0; i < itemLists.Count; i++)
        {
            if (itemLists[i].uniqueServerID == uniqueId)
                return itemLists[i];
        }

        return null;
    }
    public void AddItem(LFMapItem item)
    {
        itemLists.Add(item);
        item.transform.parent = transform;
    }

    /// <summary>
    /// Removes only the first match and returns at once, so changing the list inside the loop does
    /// not skip entries.
    /// </summary>
    public void RemoveItemList(int itemid)
    {
        for (int i = 0; i < itemLists.Count; i++)
        {
            if (itemLists[i].viewID == itemid)
            {
                itemLists.Remove(itemLists[i]);
                return;
            }
        }
    }

    /// <summary>
    /// Returns the live internal list, so changes made by callers affect the registry.
    /// </summary>
    public List<LFMapItem> GetItemList()
    {
        return itemLists;
    }

    /// <summary>
    /// Ignores a trigger whose uniqueID is already registered, so the first one registered is kept.
    /// </summary>
    public void AddSpawnTrigger(LFMapItemSpawnTrigger trigger)
    {
        if (GetSpawnTrigger(trigger.uniqueID) != null)
            return;

        itemSpawnLists.Add(trigger);
    }

    public LFMapItemSpawnTrigger GetSpawnTrigger(int id)
    {
        for (int i = 0; i < itemSpawnLists.Count; i++)
        {
            if (itemSpawnLists[i].uniqueID == id)
                return itemSpawnLists[i];
        }

        return null;
    }

    /// <summary>
    /// Returns the first trigger with a matching posIndex, or null.
    /// </summary>
    public LFMapItemSpawnTrigger GetSpawnTriggerFromPosIndex(int posindex)
    {
        for (int i = 0; i < itemSpawnLists.Count; i++)
        {
            if (itemSpawnLists[i].posIndex == posindex)
                return itemSpawnLists[i];
        }

        return null;
    }

    public void OnRuleTimeEvent(LFGameTimeEvent timeEvent)
    {
        for (int i = 0; i < itemSpawnLists.Count; i++)
        {
            itemSpawnLists[i].OnRuleTimeEvent(timeEvent);
        }
    }
}
