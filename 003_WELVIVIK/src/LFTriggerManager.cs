/*
 * Creates trigger components on map trigger objects and keeps them in one list per MapTriggerType,
 * indexed by the enum's integer value. Init must run first to make the per-type lists.
 * CreateTrigger then attaches, initialises and registers a component, and the manager passes
 * map-loaded, per-frame and activation calls on to the registered triggers. Lookups find a trigger
 * by type and key, by id across all types, or by type and id. ClearTrigger destroys the triggers
 * and empties the outer list, so Init is needed again before further use.
 */
using System.Collections.Generic;
using UnityEngine;

public class LFTriggerManager
{
	public static int curNpcUniqueID;
    static int curUniqueID = 0;

    List<List<LFTrigger>> triggerList = new List<List<LFTrigger>>();
    public List<List<LFTrigger>> TriggerList
    {
        get
        {
            return triggerList;
        }
    }

    public List<LFTrigger> GetTriggerListByType(MapTriggerType type)
    {
        // Throws if Init has not run or the type's value is 10 or more.
        return triggerList[(int)type];
    }

    public void Init()
    {
        curUniqueID = 0;

		// Ten lists, one per MapTriggerType value; a second call without ClearTrigger appends ten
		// more, leaving twenty.
		for (int i = 0; i < 10; ++i)
		{
			var list = new List<LFTrigger>();
			triggerList.Add(list);
		}
    }

    public void AddTrigger(MapTriggerType type, LFTrigger trigger)
    {
        // Contains keeps a trigger from being registered twice, e.g. when CreateTrigger runs again
        // on the same object and GetOrAddComponent returns the existing component.
        if (!TriggerList[(int)type].Contains(trigger))
            TriggerList[(int)type].Add(trigger);
    }

    public void ClearTrigger()
    {
        for (int i = 0; i < triggerList.Count; ++i)
        {
            foreach (var info in triggerList[i])
            {
                // The Unity bool check skips entries whose object is already destroyed; the
                // component and then its GameObject are destroyed.
                if (info)
                {
                    GameObject.Destroy(info);
                    if (info.gameObject)
                        GameObject.Destroy(info.gameObject);
                }
            }
            triggerList[i].Clear();
        }
        triggerList.Clear();
    }

    public LFTrigger CreateTrigger(LFMapTrigger mapTrigger)
    {
        if (mapTrigger == null)
            return null;

        LFTrigger trigger = null;

        switch (mapTrigger.triggerType)
        {
            // Spawn points get no component and are not registered; types not listed also end with
            // a null result.
            case MapTriggerType.PLAYERSPAWN:
            case MapTriggerType.RANDOMSPAWN:
                return null;

            case MapTriggerType.ITEMSPAWN:
                trigger = Util.GetOrAddComponent<LFMapItemSpawnTrigger>(mapTrigger.transform);
                break;

            case MapTriggerType.MONSTERSPAWN:
                trigger = Util.GetOrAddComponent<LFMonsterSpawnTrigger>(mapTrigger.transform);
                break;

            case MapTriggerType.PORTAL:
				trigger = Util.GetOrAddComponent<LFPortalTrigger>(mapTrigger.transform);
				break;

            case MapTriggerType.GOAL:
				trigger = Util.GetOrAddComponent<LFGoalTrigger>(mapTrigger.transform);
				break;

			case MapTriggerType.INVOKE:
				trigger = Util.GetOrAddComponent<LFInvokeTrigger>(mapTrigger.transform);
				break;

            case MapTriggerType.TEAMBATTLEFLAGSPAWN:
                trigger = Util.GetOrAddComponent<LFTeamBattleFlagSpawnTrigger>(mapTrigger.transform);
                break;

            case MapTriggerType.TEAMBATTLEBASE:
                trigger = Util.GetOrAddComponent<LFTeamBattleBaseTrigger>(mapTrigger.transform);
                break;

            case MapTriggerType.BOSSSPAWN:
                trigger = Util.GetOrAddComponent<LFBossSpawnTrigger>(mapTrigger.transform);
                break;
        }

        if (trigger == null)
            return null;

        // Init runs before registration, so the trigger has its uniqueID before any lookup can
        // find it.
        trigger.Init(mapTrigger);

        AddTrigger(mapTrigger.triggerType, trigger);

        return trigger;
    }

    public void OnActiveTrigger(int uniqueid, params object[] param)
    {
        for (int i = 0; i < triggerList.Count; ++i)
        {
            foreach (var trigger in triggerList[i])
            {
                // Only the first trigger with that id, scanning types in enum order, is activated.
                if (trigger.uniqueID == uniqueid)
                {
                    trigger.OnActiveTrigger(param);
                    return;
                }
            }
        }
    }

    public void OnLoadedMap(LFMapComponent curmap)
    {
        for (int i = 0; i < triggerList.Count; ++i)
        {
            foreach (var trigger in triggerList[i])
            {
                trigger.OnLoadedMap(curmap);
            }
        }
    }

    public T GetTriggerWithKey<T>(MapTriggerType type, string key) where T: LFTrigger
    {
        var list = triggerList[(int)type];

        T trigger;

        // Entries not of type T are skipped; the first with a matching key wins, otherwise null.
        foreach (var info in list)
        {
            trigger = info as T;
            if (trigger != null)
            {
                if (trigger.GetTriggerKey() == key)
                {
                    return trigger;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// ID 에 해당하는 Trigger를 찾는다
    /// </summary>
    public T GetTrigger<T>(int id) where T : LFTrigger
    {   
        for (int i = 0; i < triggerList.Count; ++i)
        {
            for (int j = 0; j < triggerList[i].Count; ++j)
            {
                var trigger = triggerList[i][j] as T;
                if (trigger != null && trigger.uniqueID == id)
                {
                    return trigger;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 지정된 타입에서 ID에 해당하는 Trigger를 찾는다
    /// </summary>
    public T GetTrigger<T>(MapTriggerType type, int id) where T : LFTrigger
    {
        T trigger;

        foreach (var info in triggerList[(int)type])
        {
            trigger = info as T;
            if (trigger != null)
            {
                if (trigger.uniqueID == id)
                {
                    return trigger;
                }
            }
        }

        return null;
    }

	public void UpdateAllTrigger(float delta)
	{
		for (int i = 0; i < triggerList.Count; ++i)
		{
			foreach (var info in triggerList[i])
			{
				// Base UpdateLogic does nothing; the team battle triggers do their work through
				// LateUpdate and Invoke instead.
				info.UpdateLogic(delta);
			}
		}
	}
}
