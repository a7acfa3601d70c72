/*
 * Loads the shared smoke prefab and passes initialization and time events on to every child
 * LFMapFence.
 */
using UnityEngine;
using System.Collections.Generic;

public class LFMapFenceRoot : MonoBehaviour
{
    protected List<LFMapFence> fenceLists = new List<LFMapFence>();
    public static GameObject smokeEffectPrefab = null;

    void Awake()
    {
        // Static, so every fence item reads the same fallback prefab; Awake must run before any
        // fence raises its smoke.
        smokeEffectPrefab = Resources.Load<GameObject>("Effects/Characters/COMMON/eft_ingame_survival_block_cloud");
    }

    public void Init()
    {
        // Cleared first so repeated Init calls do not duplicate fences.
        fenceLists.Clear();

        LFMapFence[] itemLists = GetComponentsInChildren<LFMapFence>();
        fenceLists.AddRange(itemLists);

        for (int i = 0; i < fenceLists.Count; ++i)
        {
            fenceLists[i].Init();
        }
    }

    public void OnTimeEvent(LFGameTimeEvent timeEvent)
    {
        for (int i = 0; i < fenceLists.Count; ++i)
        {
            fenceLists[i].OnTimeEvent(timeEvent);
        }
    }
}
