/*
 * Collects the map's trigger children, registers each one with the game's TriggerManager and sorts
 * spawn points into lists. Player spawns are looked up by their first parameter. Random spawns are
 * kept in one combined list and also in per-team lists for TEAM_A and TEAM_B. LoadTrigger must run
 * before the getters, because the lists start empty and each call to it rebuilds them from
 * scratch.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class LFMapTriggerRoot : MonoBehaviour
{
    List<LFMapTrigger> playerSpawnLists = new List<LFMapTrigger>();

    List<LFMapTrigger> randomSpawnLists = new List<LFMapTrigger>();

    List<LFMapTrigger> randomSpawnALists = new List<LFMapTrigger>();
    List<LFMapTrigger> randomSpawnBLists = new List<LFMapTrigger>();

    public void LoadTrigger()
    {
        playerSpawnLists.Clear();
        randomSpawnLists.Clear();
        randomSpawnALists.Clear();
        randomSpawnBLists.Clear();

        LFMapTrigger[] triggers = GetComponentsInChildren<LFMapTrigger>();
        Debug.Log(triggers.Length);

        for (int i = 0; i < triggers.Length; i ++)
        {
            LFGameManager.Instance.TriggerManager.CreateTrigger(triggers[i]);

            if(triggers[i].triggerType == MapTriggerType.PLAYERSPAWN)
            {
                playerSpawnLists.Add(triggers[i]);
            }

            if(triggers[i].triggerType == MapTriggerType.RANDOMSPAWN)
            {
                randomSpawnLists.Add(triggers[i]);
                // TEAM_NONE triggers go only into the combined list, so a team-specific query
                // never returns them.
                if(triggers[i].triggerTeam == LFMapTrigger.TEAM.TEAM_A)
                    randomSpawnALists.Add(triggers[i]);
                else if (triggers[i].triggerTeam == LFMapTrigger.TEAM.TEAM_B)
                    randomSpawnBLists.Add(triggers[i]);
            }
        }
    }

    /// <summary>
    /// The first player spawn whose parameter 0 equals index wins. Because GetParamInt is used, a
    /// trigger whose parameter is not numeric throws.
    /// </summary>
    public LFMapTrigger GetPlayerSpawn(int index)
    {
        for (int i = 0; i < playerSpawnLists.Count; ++i)
        {
            if(playerSpawnLists[i].triggerType == MapTriggerType.PLAYERSPAWN)
            {
                if(playerSpawnLists[i].GetParamInt(0) == index)
                {
                    return playerSpawnLists[i];    
                }                
            }
        }

        return null;
    }

    public LFMapTrigger GetPlayerRandomSpawn(PunTeams.Team team = PunTeams.Team.none)
    {
        // The combined list is checked first, and then team none uses every random spawn, A uses
        // the A list and any other team uses the B list. Random.Range with ints excludes the upper
        // bound, so the index stays within 0..Count-1.
        if(randomSpawnLists.Count <= 0)
            return null;
        List<LFMapTrigger> list = randomSpawnLists;

        if(team != PunTeams.Team.none)
            list = (team == PunTeams.Team.A) ? randomSpawnALists : randomSpawnBLists;

        if(list.Count <= 0)
            return null;

        int index = UnityEngine.Random.Range(0, list.Count);
        return list[index];
    }

    public List<LFMapTrigger> GetPlayerRandomSpawnList(PunTeams.Team team = PunTeams.Team.none)
    {
        if(randomSpawnLists.Count <= 0)
            return null;
        List<LFMapTrigger> list = randomSpawnLists;

        if(team != PunTeams.Team.none) {
            list = (team == PunTeams.Team.A) ? randomSpawnALists : randomSpawnBLists;
        }

        if(list.Count <= 0)
            return null;

        // The internal list itself is returned, so changes made by the caller alter this root's
        // spawn data until the next LoadTrigger.
        return list;
    }

    public LFMapTrigger GetMapTriggerByPos(Vector3 pos)
    {
        LFMapTrigger[] triggers = GetComponentsInChildren<LFMapTrigger>();

        foreach(var trigger in triggers) {
            // Each trigger is tested as a fixed 1x1 square centred on its XZ position, whatever
            // triggerWidth and triggerHeight are. A trigger at (3, 5) covers x from 2.5 up to 3.5
            // and z from 4.5 up to 5.5, and the first match in hierarchy order is returned.
            Vector2 target = new Vector2(trigger.transform.position.x - 0.5f, trigger.transform.position.z - 0.5f);
            Rect trigRect = new Rect(target, Vector2.one);
            if(trigRect.Contains(new Vector2(pos.x, pos.z)))
                return trigger;
        } 

        return null;
    }
}
