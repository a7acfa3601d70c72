/*
 * Base component for map triggers: subclasses override the virtual hooks, and LFTriggerManager
 * calls Init, OnLoadedMap, UpdateLogic and OnActiveTrigger on them.
 */
using UnityEngine;

public class LFTrigger : MonoBehaviour
{
    public enum EVENTID
    {
        GOAL_ENTERPLAYER,           // 골인 지점 진입
        GOAL_FINISH,                // 다돌림
    }

    [HideInInspector]
    public MapTriggerType mapTriggerType;
    public int uniqueID;

    protected virtual void Awake()
    {
    }

    public virtual void Init(LFMapTrigger maptrigger)
    {
        // This uniqueID, copied from the map data, is the key LFTriggerManager matches in
        // OnActiveTrigger and GetTrigger.
        this.uniqueID = maptrigger.uniqueID;
    }

    public virtual void OnLoadedMap(LFMapComponent curmap)
    {
    }

    public virtual void UpdateLogic(float delta)
    {
    }

    protected virtual void OnTriggerEnter(Collider collision)
    {
    }

    protected virtual void OnTriggerStay(Collider collision)
    {
    }

    protected virtual void OnTriggerExit(Collider collision)
    {
    }

    public virtual void OnActiveTrigger(params object[] param)
    {
    }

    public virtual string GetTriggerKey()
    {
        return string.Empty;
    }
}
