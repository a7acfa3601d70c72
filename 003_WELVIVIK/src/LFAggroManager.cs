/*
 * Tracks how much aggro each actor has built up against the owning actor, stamping every gain with
 * unscaled time. Update zeroes at most one entry per frame once it has gone RESET_AGGRO_TIME
 * seconds without a gain. GetMostAggroActor picks the living actor with the highest value.
 */
using UnityEngine;
using System.Collections.Generic;

public class AggroInfo
{
    public int  value = 0;
    public float time = 0.0f;
}

public class LFAggroManager : MonoBehaviour
{
    private const float RESET_AGGRO_TIME = 10.0f;

    private LFActor owner;
    public  Dictionary<LFActor, AggroInfo> aggroDic = new Dictionary<LFActor, AggroInfo>();

    void Update()
    {
        // The loop steps the enumerator once per entry counted by Count.
        Dictionary<LFActor, AggroInfo>.Enumerator itr = aggroDic.GetEnumerator();
        for(int i=0; i<aggroDic.Count; i++)
        {
            itr.MoveNext();

            if(itr.Current.Value.value == 0)
                continue;

            // Unscaled time keeps the 10-second window independent of Time.timeScale.
            float duration = (Time.unscaledTime - itr.Current.Value.time);
            if(duration > RESET_AGGRO_TIME)
            {
                itr.Current.Value.value = 0;
                ShowDebug();
                break; // duration 순서를 보장하지 않기 때문에 1개만 초기화
            }
        }

        if(owner == null)
        {
            owner = GetComponent<LFActor>();
        }
    }

    /// <summary>
    /// Each gain also refreshes the timestamp, so steady hits keep an actor's aggro from resetting.
    /// </summary>
    public void AddAggro(LFActor actor, int aggroValue)
    {
        if(aggroDic.ContainsKey(actor))
        {
            aggroDic[actor].value += aggroValue;
            aggroDic[actor].time = Time.unscaledTime;
        }
        else
        {
            AggroInfo info = new AggroInfo();
            info.value = aggroValue;
            info.time = Time.unscaledTime;

            aggroDic.Add(actor, info);
        }

        ShowDebug();
    }

    /// <summary>
    /// Returns null when the dictionary is empty or every actor in it is dead.
    /// </summary>
    public LFActor GetMostAggroActor()
    {
        LFActor MostAggroActor = null;
        // Starting at -1 lets an entry reset to 0 still be chosen. On ties the first one
        // enumerated wins, because the comparison is strict.
        int value = -1;

        Dictionary<LFActor, AggroInfo>.Enumerator itr = aggroDic.GetEnumerator();
        for(int i=0; i<aggroDic.Count; i++)
        {
            itr.MoveNext();

            if(itr.Current.Key.statusEffectManager.CurrentDie())
                continue;

            if(itr.Current.Value.value > value)
            {
                value = itr.Current.Value.value;
                MostAggroActor = itr.Current.Key;
            }
        }

        return MostAggroActor;
    }

    /// <summary>
    /// Returns null for an actor that has never gained aggro.
    /// </summary>
    public AggroInfo GetAggroInfo(LFActor actor)
    {
        AggroInfo info = null;
        aggroDic.TryGetValue(actor, out info);

        return info;
    }

    private void ShowDebug()
    {
    }
}
