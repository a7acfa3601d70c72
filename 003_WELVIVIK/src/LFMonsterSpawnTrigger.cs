/*
 * Holds the data for one monster spawn point: the enemy code, whether it fires at chapter start or
 * on an event, a difficulty filter, an action radius and patrol points. Other code reads these
 * fields to create NPCs.
 */
using UnityEngine;
using System.Collections.Generic;


public class LFMonsterSpawnTrigger : LFTrigger
{
    public static bool isGizmoShow = false;

    public enum MonsterSpawnType
    {
        Start, Event,
    }

    public string enemyCode;
    public MonsterSpawnType type;
    public EPISODEDIFFICULTY difficulty;
	
	public float actionRadius = 5f;
	public List<Vector3> patrolPosList = new List<Vector3>();
	public List<string> randEnemyCode = new List<string>();

    public override void Init(LFMapTrigger maptrigger)
	{
		base.Init(maptrigger);

		mapTriggerType = MapTriggerType.MONSTERSPAWN;
	}
}
