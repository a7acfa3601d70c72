/*
 * Base per-player record for a running rule. The virtual costume and death methods default to null
 * and false.
 */
using UnityEngine;

//Rule 진행 중일때 플레이어의 정보를 관리
public class LFRulePlayerData
{
    public int ID;
    public string userName = string.Empty;
    public int killCount;
    public bool gameOver;
    public int apiUserId;
    public int photonPlayerId;

    public LFRulePlayerData() { }

    public virtual string getCurrentCostume()
    {
        return null;
    }

    public virtual bool Die()
    {
        return false;
    }

}
