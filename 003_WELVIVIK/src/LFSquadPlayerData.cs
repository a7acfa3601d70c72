/*
 * Holds one squad-match player's record (costume, death flag, team and an index within that team),
 * plus static per-team counters that hand out those indexes.
 */
using UnityEngine;

public class LFSquadPlayerData : LFRulePlayerData
{
    public string currentCostume = "";
    public bool isDie = false;

    public float gameoverTime = 0;

    public int index;
    public PunTeams.Team team;

    public LFSquadPlayerData(int apiid, int id, string costumecode, string name, PunTeams.Team playerTeam, int idx, int photonid)
    {
        this.apiUserId = apiid;
        this.ID = id;
        this.currentCostume = costumecode;
        this.gameoverTime = 0;
        this.userName = name;
        this.killCount = 0;
        this.isDie = false;
        this.index = idx;
        this.team = playerTeam;
        this.photonPlayerId = photonid;
    }

    public override string getCurrentCostume()
    {
        return currentCostume;
    }

    /// <summary>
    /// Next index for an A-team record; RegistPlayer post-increments it, so A players get 0, 1, 2
    /// in order. LFSquadRule.Awake resets both counters.
    /// </summary>
    public static int ATeamIndex = 0;
    public static int BTeamIndex = 0;
}
