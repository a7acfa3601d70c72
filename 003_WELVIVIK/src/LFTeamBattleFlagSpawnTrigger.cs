/*
 * Map point that creates the team battle flag once, at its own position flattened to y = 0, after
 * a delay requested through OnSpawnFlag, which schedules SpawnItem by name with Invoke.
 */
using UnityEngine;

public class LFTeamBattleFlagSpawnTrigger : LFTrigger
{
    private bool enableTrigger;

    public override void Init(LFMapTrigger maptrigger)
    {
        base.Init(maptrigger);

        this.enableTrigger = true;
        
        this.mapTriggerType = MapTriggerType.TEAMBATTLEFLAGSPAWN;
    }
    
    public void RemoveItem()
    {

    }

    public void OnRuleTimeEvent(LFGameTimeEvent timeEvent)
    {

    }

    public void OnSpawnFlag(float delay)
    {
        this.Invoke("SpawnItem", delay);
    }    

    void SpawnItem()
    {
        // Spawning runs on the master client or when not in a room; enableTrigger is then cleared,
        // so later calls do nothing.
        if (PhotonNetwork.inRoom && !PhotonNetwork.isMasterClient)
        {
            return;
        }

        if (!enableTrigger)
            return;

        // 호출 완료
        enableTrigger = false;

        var pos = transform.position;
        pos.y = 0f;
        LFGameManager.Instance.Rule.OnCreateFlag(pos);
    }

    public override string GetTriggerKey()
    {
        return "teambattleflagspawn";
    }
}
