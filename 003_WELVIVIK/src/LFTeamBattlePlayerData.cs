/// <summary>
/// Per-player record for team battle. The constructor fills the inherited identity fields and
/// resets the kill count, the death flag and the game-over time to zero. getCurrentCostume returns
/// currentCostume, which the constructor sets from the costume code. ATeamIndex and BTeamIndex are
/// static, shared by all instances, and not set in this class.
/// </summary>
public class LFTeamBattlePlayerData : LFRulePlayerData
{
    public static int ATeamIndex = 0;
    public static int BTeamIndex = 0;
    public string currentCostume;
    public bool isDie;
    public float gameoverTime;
    public int index;
    public PunTeams.Team team;

    public LFTeamBattlePlayerData(int apiid, int id, string costumecode, string name, PunTeams.Team playerTeam, int idx)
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
    }

    public override string getCurrentCostume()
    {
        return currentCostume;
    }
}
