/*
 * Creates a boss on demand at this trigger's position with the height set to 0; in a networked
 * room only the master client spawns it, so the boss is created once for everyone.
 */
using UnityEngine;

public class LFBossSpawnTrigger : LFTrigger
{
	public EPISODEDIFFICULTY difficulty;
	public string spawnBossCode = string.Empty;

    public override void Init(LFMapTrigger maptrigger)
	{
		base.Init(maptrigger);

		mapTriggerType = MapTriggerType.BOSSSPAWN;
	}

	public void SpawnBoss()
	{
		if(PhotonNetwork.inRoom && !PhotonNetwork.isMasterClient)
			return;

		Vector3 bossPos = transform.position;
		bossPos.y = 0;
		LFGameManager.Instance.CreateBossPlayer(spawnBossCode, bossPos);
	}

	public override string GetTriggerKey()
	{
		return "bossspawn";
	}
}
